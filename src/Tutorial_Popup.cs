/*
 * Shows a paged tutorial popup of six pages, each a looping Spine animation with a hint text
 * loaded from XmlManager. Opening plays an intro clip, and one second later the first looping page
 * appears. The left and right arrows step through pages 0 to 5 with wraparound. The ad banner
 * shows while the popup is enabled.
 */
using COMMON;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_Popup : UI_Popup_Base {
    [SerializeField]
    GameObject                          m_Button_Close;
    [SerializeField]
    SkeletonAnimation                   m_Spine_Tutorial;
    [SerializeField]
    UILabel                             m_Text;
    int                                 m_PageNum;
    List<string>                        m_HintTextList = new List<string>();

    void OnEnable() {
        AdsManager.GetInstance().ShowBanner();
    }

    void OnDisable() {
        AdsManager.GetInstance().HideBanner();
    }

    /// <summary>
    /// The hint list is rebuilt on every open. It needs at least one entry here and at least six
    /// for the arrows, which index up to page 5.
    /// </summary>
    public override void Show_Popup() {
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        m_HintTextList.Clear();
        int _maxTutorialCount = XmlManager.GetInstance().GetTutorialDataCount();
        for (int i = 0; i < _maxTutorialCount; i++) {
            m_HintTextList.Add(XmlManager.GetInstance().LoadTutorialDataByIndex(i));
        }
        gameObject.SetActive(true);

        m_PageNum = 0;
        m_Spine_Tutorial.state.SetAnimation(0, "ani_1_0", false);
        m_Text.text = m_HintTextList[m_PageNum];

        // The arrows and hiding cancel this pending call, so the delayed first page cannot
        // overwrite a page the user already chose.
        Invoke("Set_Page", 1f);

        // Registers the popup with AndroidButton_Manager; Popup_Close pops that state.
        AndroidButton_Manager.GetInstance().PushState(gameObject);
    }

    public override void Pop_Hide_Popup() {
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        m_PageNum = 0;
        m_Spine_Tutorial.state.SetAnimation(0, "ani_1_0", false);
        CancelInvoke();
        // Raising the busy flag makes Show_Popup and Pop_Hide_Popup return early until HideEnd
        // clears it 0.01 seconds later.
        Common.Shared.m_isPopupAni = true;
        Invoke("HideEnd", 0.01f);
    }

    void HideEnd() {
        Common.Shared.m_isPopupAni = false;
        gameObject.SetActive(false);
    }

    void Set_Page() {
        if (m_PageNum == 0) {
            m_Spine_Tutorial.state.SetAnimation(0, "ani_1_1", true);
        }
        else if (m_PageNum == 1) {
            m_Spine_Tutorial.state.SetAnimation(0, "ani_1_2", true);
        }
        else if (m_PageNum == 2) {
            m_Spine_Tutorial.state.SetAnimation(0, "ani_1_3", true);
        }
        else if (m_PageNum == 3) {
            m_Spine_Tutorial.state.SetAnimation(0, "ani_1_4", true);
        }
        else if (m_PageNum == 4) {
            m_Spine_Tutorial.state.SetAnimation(0, "ani_1_5", true);
        }
        else if (m_PageNum == 5) {
            m_Spine_Tutorial.state.SetAnimation(0, "ani_1_6", true);
        }
        m_Text.text = m_HintTextList[m_PageNum];
    }

    public void Set_Arrow_Left() {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        CancelInvoke();
        m_PageNum--;
        if (m_PageNum < 0) {
            m_PageNum = 5;
        }
        Set_Page();
    }

    public void Set_Arrow_Right() {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        CancelInvoke();
        m_PageNum++;
        if (m_PageNum > 5) {
            m_PageNum = 0;
        }
        Set_Page();
    }

    public void Popup_Close() {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        AndroidButton_Manager.GetInstance().PopState();
    }
}
