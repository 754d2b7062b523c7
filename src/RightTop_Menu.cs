/*
 * Drives the top-right in-game buttons. It swaps the menu and close buttons while the inventory is
 * open. It shows the god-hand button as on, free or off, depending on whether an unsolved puzzle
 * popup exists. Using the god hand either asks first or runs at once, then messages the tagged
 * puzzle popup. PuzzlePopup_InvenShow and PuzzlePopup_InvenHide work as a pair: the flag set by
 * the first makes the second restore the last god-hand state.
 */
using UnityEngine;

public class RightTop_Menu : MonoBehaviour
{
    private static RightTop_Menu instance = null;

    public GameObject m_GodHandOff;
    public GameObject m_GodHandOn;
    public GameObject m_GodHandOnFree;

    public GameObject m_Hint;
    public GameObject m_Menu;
    public GameObject m_Close;

    public HintAskPopupController m_HintAskPopupController;

    bool m_isPuzzleInvenCheck = false;
    bool m_isGodHandUsed = false;

    /// <summary>
    /// Finds the scene instance on first call and caches it; logs an error and returns null when
    /// none exists.
    /// </summary>
    public static RightTop_Menu GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(RightTop_Menu)) as RightTop_Menu;

            if (null == instance)
                Debug.LogError("Singleton Error");
        }

        return instance;
    }

    public void Show_Inven_CloseButton()
    {
        m_Menu.SetActive(false);
        m_Close.SetActive(true);
    }

    public void Show_Inven_MenuButton()
    {    
        m_Menu.SetActive(true);
        m_Close.SetActive(false);
    }

    public void Show_GodHand(bool _isUsed)
    {
        // Stored so PuzzlePopup_InvenHide can reapply the same free state later.
        m_isGodHandUsed = _isUsed;

        GameObject Puzzle = GameObject.FindWithTag("PuzzlePopup");

        bool IsSuccess = false;
        bool IsPuzzlePopup = false;

        if (Puzzle != null)
        {
            IsSuccess = Puzzle.GetComponent<UI_Popup_Base>().Get_IsSuccess();
            IsPuzzlePopup = Puzzle.GetComponent<UI_Popup_Base>().m_IsPuzzlePopup;
        }

        // The button is live only when a puzzle popup exists, is flagged as a puzzle and is not
        // yet solved; with no tagged object both flags stay false and the off state is shown.
        if (!IsSuccess && IsPuzzlePopup)
        {
            m_GodHandOff.SetActive(false);
            m_GodHandOn.SetActive(true);

            if (_isUsed)
            {
                m_GodHandOnFree.SetActive(true);
            }
            else
            {
                m_GodHandOnFree.SetActive(false);
            }
        }
        else
        {
            m_GodHandOff.SetActive(true);
            m_GodHandOn.SetActive(false);
            m_GodHandOnFree.SetActive(false);
        }
    }

    public void Hide_GodHand()
    {
    }

    public void Show_GodHandPopup()
    {
        // The free marker's visibility doubles as the free-use state: when it is hidden the player
        // must confirm in the ask popup, whose confirm callback is Use_GodHand.
        if (!m_GodHandOnFree.activeSelf)
        {
            m_HintAskPopupController.Show_GodHandAskPopup(new vv_Handler(Use_GodHand));
        }
        else
        {
            Use_GodHand();
        }
    }

    void Use_GodHand()
    {
        // 퍼즐 게임 자동 성공
        GameObject Puzzle = GameObject.FindWithTag("PuzzlePopup");
        Puzzle.SendMessage("Use_GodHand");

        // 신의한수 비활성화
        m_GodHandOff.SetActive(true);
        m_GodHandOn.SetActive(false);
        m_GodHandOnFree.SetActive(false);
    }

    public void PuzzlePopup_InvenShow()
    {
        GameObject Puzzle = GameObject.FindWithTag("PuzzlePopup");

        if (Puzzle != null)
        {
            m_isPuzzleInvenCheck = true;
            Hide_GodHand();
        }
    }
    public void PuzzlePopup_InvenHide()
    {
        if (m_isPuzzleInvenCheck)
        {
            m_isPuzzleInvenCheck = false;
            Show_GodHand(m_isGodHandUsed);
        }
    }
}
