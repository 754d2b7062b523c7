using UnityEngine;

/// <summary>
/// class : S44_Popup_1
/// Desc : 팝업창의 기능 구현 클래스
///        아이템으로 다음 단계를 진행할 수 있다.
/// </summary>
public class S44_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_DriverArea;

    [SerializeField]
    private Collider2D m_Cover_Collider;

    [SerializeField]
    private GameObject m_SwitchOn;

    [SerializeField]
    private GameObject m_SwitchOff;

    /// <summary>
    /// Desc : 드라이버를 사용하면 볼트를 풀고 케이스 커버를 오픈 하는 기능을 구현
    /// </summary>
    public void Use_Driver()
    {
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        if (Inventory.Shared.IsUsingItem("c4_s8_Item_pen_4"))
        {
            // Only the item named c4_s8_Item_pen_4 removes the screws; the item is not removed
            // from the inventory here.
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_e15);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_DriverArea.SetActive(false);
            // The cover becomes touchable only after this step, which keeps Open_Cover unreachable
            // before it.
            m_Cover_Collider.enabled = true;
            m_SuccessFunc.Invoke(0);
        }
    }

    /// <summary>
    /// Desc : 케이스 커버를 터치하면 쓰러뜨리는 기능 구현(이벤트)
    /// </summary>
    public void Open_Cover()
    {
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_s2_01);
        m_Cover_Collider.gameObject.SetActive(false);
        m_SwitchOn.SetActive(true);
        // Step numbers 0 to 3 passed to m_SuccessFunc tell the caller which stage ran.
        m_SuccessFunc.Invoke(1);
    }

    public void Set_SwitchOn()
    {
        // The two switch handlers have no success or animation guard, so they toggle any number of
        // times.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);
        m_SwitchOn.SetActive(false);
        m_SwitchOff.SetActive(true);
        m_SuccessFunc.Invoke(2);
    }

    public void Set_SwitchOff()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);
        m_SwitchOn.SetActive(true);
        m_SwitchOff.SetActive(false);
        m_SuccessFunc.Invoke(3);
    }
}
