/*
 * Shows the Spine-animated tutorial popup, steps its text through a fixed sequence on each
 * confirm, and closes it with an outro animation before running the caller's callback. The shared
 * m_isPopupAni flag is set while the intro and outro play. The Invoke-delayed follow-up methods
 * clear it. The popup object is pushed on the AndroidButton_Manager state stack when shown and
 * popped by Popup_Close.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class TutorialController : MonoBehaviour
{
    eTutorial_State m_eTutorial_State;
    eTutorial_Text m_eTutorial_Text;
    int m_Count;

    [SerializeField] private SkeletonAnimation m_TutoPopup;
    [SerializeField] private Animator m_TextAni;
    [SerializeField] private UILabel m_Text;

    vv_Handler HandlerFuc;

    private static TutorialController instance = null;

    public static TutorialController GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(TutorialController)) as TutorialController;

            if (null == instance)
                Debug.LogError("Singleton Error");
        }

        return instance;
    }

    public void Show_TutoPopup(eTutorial_State _eTutorial_State, vv_Handler _handlerFunc = null)
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        m_eTutorial_State = _eTutorial_State;

        // Only eStage_1_Tuto_1 is mapped; any other state keeps the text from the previous
        // tutorial.
        switch(m_eTutorial_State)
        {
            case eTutorial_State.eStage_1_Tuto_1:
                m_eTutorial_Text = eTutorial_Text.eStage_1_TutoText_1;
                break;
        }

        m_TutoPopup.gameObject.SetActive(true);
        // Popup_Close pops this state.
        AndroidButton_Manager.GetInstance().PushState(m_TutoPopup.gameObject);

        // The intro plays once on track 0; one second later TutoTouchAni_On loops the idle
        // animation and releases the lock.
        m_TutoPopup.state.SetAnimation(0, "tutorial_bg_1", false);

        Invoke("TutoTouchAni_On", 1.0f);

        HandlerFuc = _handlerFunc;

        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)m_eTutorial_Text);
    }

    void TutoTouchAni_On()
    {
        m_TutoPopup.state.SetAnimation(0, "tutorial_bg_2", true);

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    public void Set_Yes()
    {
        bool isEnd = false;

        // The text goes from 1 to 2 to 3; confirming on text 3 starts the outro, and on any other
        // text nothing happens.
        if (m_eTutorial_Text == eTutorial_Text.eStage_1_TutoText_1)
        {
            Set_TextChange(eTutorial_Text.eStage_1_TutoText_2);
        }
        else if (m_eTutorial_Text == eTutorial_Text.eStage_1_TutoText_2)
        {
            Set_TextChange(eTutorial_Text.eStage_1_TutoText_3);
        }
        else if (m_eTutorial_Text == eTutorial_Text.eStage_1_TutoText_3)
        {
            isEnd = true;
        }

        if (isEnd)
        {
            COMMON.Common.Shared.m_isPopupAni = true;
            m_TutoPopup.state.SetAnimation(0, "tutorial_bg_3", false);

            // TutoPopupEnd runs 0.667 seconds after the outro starts.
            Invoke("TutoPopupEnd", 667 * 0.001f);
        }
    }

    void Set_TextChange(eTutorial_Text _eTutorial_Text)
    {
        m_eTutorial_Text = _eTutorial_Text;

        m_Text.text = XmlManager.GetInstance().LoadAskPopupDataByIndex((int)m_eTutorial_Text);
    }

    void TutoPopupEnd()
    {
        COMMON.Common.Shared.m_isPopupAni = false;

        // The callback runs before the popup's state is popped.
        if (HandlerFuc != null)
        {
            HandlerFuc();
        }

        Popup_Close();
    }

    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        AndroidButton_Manager.GetInstance().PopState();
    }
}
