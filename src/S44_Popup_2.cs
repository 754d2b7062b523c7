/*
 * Popup where the key must be taken in the right state. Use_Tape and Get_Key first test the same
 * losing condition: the cover is still active, or the cover is gone with the switch on and no
 * tape. In that case they lock input and call Set_GameOver after one second. Otherwise the tape
 * can only be applied while the switch is off. The key is taken once the cover is off and either
 * the switch is off or the tape is on.
 */
using UnityEngine;

/// <summary>
/// class : S44_Popup_2
/// Desc : 팝업창의 기능 구현 클래스
///        아이템으로 다음 단계를 진행할 수 있다.
/// </summary>
public class S44_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Key;

    [SerializeField]
    private GameObject m_Tape;

    [SerializeField]
    private GameObject m_Cover;

    [SerializeField]
    private GameObject m_SwitchOn;

    public void Use_Tape()
    {
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        // Example: cover removed, switch on, tape absent gives game over; with the switch off, the
        // tape branch is tried instead.
        if (m_Cover.activeSelf || (!m_Cover.activeSelf && m_SwitchOn.activeSelf && !m_Tape.activeSelf))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);
            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("Set_GameOver", 1f);
        }
        else if (!m_SwitchOn.activeSelf && Inventory.Shared.IsUsingItem("c4_s8_Item_tape"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S12_snd_e43_02);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Tape.SetActive(true);
            m_SuccessFunc.Invoke(0);
        }
    }

    public void Get_Key()
    {
        if(m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        if (m_Cover.activeSelf || (!m_Cover.activeSelf && m_SwitchOn.activeSelf && !m_Tape.activeSelf))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_snd_e01);
            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("Set_GameOver", 1f);
        }
        else if (!m_Cover.activeSelf)
        {
            if (!m_SwitchOn.activeSelf || (m_SwitchOn.activeSelf && m_Tape.activeSelf))
            {
                m_Key.SetActive(false);
                Inventory.Shared.Add_Item("c4_s8_Item_key");
                m_SuccessFunc.Invoke(1);
            }
        }
    }

    /// <summary>
    /// Clears the shared animation flag that the losing branch set, then pops the button state and
    /// shows the game-over screen.
    /// </summary>
    private void Set_GameOver()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        AndroidButton_Manager.GetInstance().PopState();
        InGame_GameOver.GetInstance().Show_GameOver();
    }
}
