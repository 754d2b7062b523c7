using UnityEngine;
using COMMON;

/// <summary>
/// The god-hand confirmation dialog, built like ShopAskPopupController: Yes closes the popup and
/// then runs the pending callback.
/// </summary>
public class HintAskPopupController : MonoBehaviour
{
    [SerializeField] private UI_Popup_Base m_UI_Popup_Base;
    [SerializeField] private UILabel m_Title;
    [SerializeField] private UILabel m_Text;
    [SerializeField] private UILabel m_Yes;
    [SerializeField] private UILabel m_No;

    vv_Handler HandlerFuc;

    public void Show_GodHandAskPopup(vv_Handler _handlerFunc)
    {
        HandlerFuc = _handlerFunc;

        m_Title.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eGodHandAskPopupTitle);
        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eGodHandAskPopupText);

        m_Yes.text = XmlManager.GetInstance().LoadAskPopupData_FirstBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);
        m_No.text = XmlManager.GetInstance().LoadAskPopupData_SecondBtn_ByIndex((int)eTextButtonData.eYesNoAskPopup);

        if (!m_UI_Popup_Base.gameObject.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Set_Yes()
    {
        if (HandlerFuc != null)
        {
            Popup_Close();

            // The close raises the busy flag for the Hide animation, and the god hand's puzzle checks
            // it; as Shop_Controller.Set_ShowPopup_StmainaTap does, it is lowered for the callback and
            // raised again until the hide ends.
            Common.Shared.m_isPopupAni = false;
            HandlerFuc();
            Common.Shared.m_isPopupAni = true;
        }
    }

    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
