/*
 * Using the skein removes it, hides the first face and the cotton, and shows the second face.
 * Input locks for a second; then SuccessEnd releases the lock, reports result 0 and pops the
 * Android button state. m_IsSuccess is not set here.
 */
using COMMON;
using UnityEngine;

public class S56_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private Animator m_Face_1;
    [SerializeField]
    private Animator m_Face_2;
    [SerializeField]
    private Animator m_Cotton;
    public void Use_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c6_s3_item_skein_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Face_1.SetTrigger("_Hide");
            m_Face_2.gameObject.SetActive(true);
            m_Face_2.SetTrigger("_Show");
            m_Cotton.SetTrigger("_Hide");
            Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }
    void SuccessEnd()
    {
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
