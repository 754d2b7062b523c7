/*
 * Runs a paged stage picker of up to four pages of stage buttons for the chapter in
 * Common.Shared.m_SelectChapter. Setting dims each button whose stage has no saved open entry,
 * Set_Ani resets to page 0 and plays idle animations, and Update turns horizontal swipes into page
 * slides. Tapping a lit button through the Select_Select_N handlers hides the other buttons and
 * glides the chosen one to the center. It then writes Common.Shared.m_SelectStage and hands off to
 * StageSelectManager to load the game scene. Common.Shared.m_isPopupAni acts as a busy flag:
 * slides and selection set it, and Update and Select_Select ignore input while it is true.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Stage_Detail_Controller : MonoBehaviour {
    [SerializeField]
    Transform                   m_PagePoint;
    /// <summary>
    /// Index into m_Page_List that also picks which of the four stage lists is active. Update keeps
    /// it between 0 and m_Page_List.Count - 1.
    /// </summary>
    int                         m_PageIndex;
    [SerializeField]
    Transform                   m_StagePage;
    [SerializeField]
    Transform                   m_Stage_Center;
    /// <summary>
    /// World-space point where the current press started. Update compares it with the release point
    /// to detect a swipe.
    /// </summary>
    Vector2                     m_TouchBegan;
    [SerializeField]
    List<Transform>             m_Page_List = new List<Transform>();
    /// <summary>
    /// Button index within the current page from the last tap, which SelectStageLoop reads
    /// afterwards.
    /// </summary>
    int                         m_Select_Index;
    [SerializeField]
    List<Transform>             m_Page_1_StageList = new List<Transform>();
    [SerializeField]
    List<Transform>             m_Page_2_StageList = new List<Transform>();
    [SerializeField]
    List<Transform>             m_Page_3_StageList = new List<Transform>();
    [SerializeField]
    List<Transform>             m_Page_4_StageList = new List<Transform>();
    /// <summary>
    /// Reused buffer for the "Stage_&lt;n&gt;_Open" keys, emptied before each key is built.
    /// </summary>
    StringBuilder               m_Sb = new StringBuilder();

    /// <summary>
    /// Tints each stage sprite by whether a "Stage_&lt;number&gt;_Open" entry exists. A chapter of
    /// 0 falls back to Common.Shared.m_SelectChapter; an unlisted chapter leaves _firstStage at its
    /// last value, or 0 if none was set.
    /// </summary>
    public void Setting(int _chapter = 0) {
        int _firstStage = 0;
        // Loops once per page anchor, but only indices 0 to 3 reach a stage list below, so any
        // extra anchors tint nothing.
        for (int i = 0; i < m_Page_List.Count; i++) {
            // Example: chapter 2 on page i = 1 gives _firstStage = 14 + 5 + 1 = 20, so that page's
            // buttons map to stages 20, 21, 22 and so on. Chapters 1 and 2 advance 5 stages per
            // page; chapters 3 to 7 advance 3.
            if (_chapter != 0) {
                if (_chapter == 1) {
                    _firstStage = 5 * i + 1;
                }
                else if (_chapter == 2) {
                    _firstStage = 14 + 5 * i + 1;
                }
                else if (_chapter == 3) {
                    _firstStage = 28 + 3 * i + 1;
                }
                else if (_chapter == 4) {
                    _firstStage = 36 + 3 * i + 1;
                }
                else if (_chapter == 5) {
                    _firstStage = 47 + 3 * i + 1;
                }
                else if (_chapter == 6) {
                    _firstStage = 53 + 3 * i + 1;
                }
                else if (_chapter == 7) {
                    _firstStage = 63 + 3 * i + 1;
                }
            }
            else {
                // Same offsets as above, read from the shared chapter instead. SelectStageLoop
                // uses these formulas to turn a tapped button back into a stage number, so the two
                // places must change together.
                if (Common.Shared.m_SelectChapter == 1) {
                    _firstStage = 5 * i + 1;
                }
                else if (Common.Shared.m_SelectChapter == 2) {
                    _firstStage = 14 + 5 * i + 1;
                }
                else if (Common.Shared.m_SelectChapter == 3) {
                    _firstStage = 28 + 3 * i + 1;
                }
                else if (Common.Shared.m_SelectChapter == 4) {
                    _firstStage = 36 + 3 * i + 1;
                }
                else if (Common.Shared.m_SelectChapter == 5) {
                    _firstStage = 47 + 3 * i + 1;
                }
                else if (Common.Shared.m_SelectChapter == 6) {
                    _firstStage = 53 + 3 * i + 1;
                }
                else if (Common.Shared.m_SelectChapter == 7) {
                    _firstStage = 63 + 3 * i + 1;
                }
            }

            // The stage numbers for this page's buttons run _firstStage + j, with j following the
            // list order.
            if (i == 0) {
                for (int j = 0; j < m_Page_1_StageList.Count; j++) {
                    m_Sb.Remove(0, m_Sb.Length);
                    m_Sb.Append("Stage_");
                    m_Sb.Append((_firstStage + j).ToString());
                    m_Sb.Append("_Open");
                    // A null result marks the stage as locked and dims its sprite to 0.3 grey; any
                    // non-null value lights it white. Select_Select later reads the red channel of
                    // this tint to decide whether a tap counts.
                    string _data = DataManager.Shard.Load_Data(m_Sb.ToString());
                    if (_data == null) {
                        m_Page_1_StageList[j].GetComponent<UI2DSprite>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
                    }
                    else {
                        m_Page_1_StageList[j].GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
            else if (i == 1) {
                // Pages 2 to 4 repeat the page 1 lookup against their own button lists.
                for (int j = 0; j < m_Page_2_StageList.Count; j++) {
                    m_Sb.Remove(0, m_Sb.Length);
                    m_Sb.Append("Stage_");
                    m_Sb.Append((_firstStage + j).ToString());
                    m_Sb.Append("_Open");
                    string _data = DataManager.Shard.Load_Data(m_Sb.ToString());
                    if (_data == null) {
                        m_Page_2_StageList[j].GetComponent<UI2DSprite>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
                    }
                    else {
                        m_Page_2_StageList[j].GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
            else if (i == 2) {
                for (int j = 0; j < m_Page_3_StageList.Count; j++) {
                    m_Sb.Remove(0, m_Sb.Length);
                    m_Sb.Append("Stage_");
                    m_Sb.Append((_firstStage + j).ToString());
                    m_Sb.Append("_Open");
                    string _data = DataManager.Shard.Load_Data(m_Sb.ToString());
                    if (_data == null) {
                        m_Page_3_StageList[j].GetComponent<UI2DSprite>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
                    }
                    else {
                        m_Page_3_StageList[j].GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
            else if (i == 3) {
                for (int j = 0; j < m_Page_4_StageList.Count; j++) {
                    m_Sb.Remove(0, m_Sb.Length);
                    m_Sb.Append("Stage_");
                    m_Sb.Append((_firstStage + j).ToString());
                    m_Sb.Append("_Open");
                    string _data = DataManager.Shard.Load_Data(m_Sb.ToString());
                    if (_data == null) {
                        m_Page_4_StageList[j].GetComponent<UI2DSprite>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
                    }
                    else {
                        m_Page_4_StageList[j].GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets the view to page 0: the indicator moves to the first anchor, the page strip returns
    /// to the origin, and every button on all four pages gets an idle trigger. Chapters at or below
    /// 2 use "_Idle", chapter 3 uses "_Idle_19", and every higher chapter uses "_Idle_15".
    /// m_Page_List must not be empty.
    /// </summary>
    public void Set_Ani() {
        m_PageIndex = 0;
        m_PagePoint.localPosition = m_Page_List[m_PageIndex].localPosition;
        // Page slides move m_StagePage in steps of 1400, so zero lines up page 0.
        m_StagePage.localPosition = Vector3.zero;
        if (Common.Shared.m_SelectChapter <= 2) {
            for (int i = 0; i < m_Page_1_StageList.Count; i++) {
                m_Page_1_StageList[i].GetComponent<Animator>().SetTrigger("_Idle");
            }
            for (int i = 0; i < m_Page_2_StageList.Count; i++) {
                m_Page_2_StageList[i].GetComponent<Animator>().SetTrigger("_Idle");
            }
            for (int i = 0; i < m_Page_3_StageList.Count; i++) {
                m_Page_3_StageList[i].GetComponent<Animator>().SetTrigger("_Idle");
            }
            for (int i = 0; i < m_Page_4_StageList.Count; i++) {
                m_Page_4_StageList[i].GetComponent<Animator>().SetTrigger("_Idle");
            }
        }
        else if (Common.Shared.m_SelectChapter == 3) {
            for (int i = 0; i < m_Page_1_StageList.Count; i++) {
                m_Page_1_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_19");
            }
            for (int i = 0; i < m_Page_2_StageList.Count; i++) {
                m_Page_2_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_19");
            }
            for (int i = 0; i < m_Page_3_StageList.Count; i++) {
                m_Page_3_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_19");
            }
            for (int i = 0; i < m_Page_4_StageList.Count; i++) {
                m_Page_4_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_19");
            }
        }
        else {
            for (int i = 0; i < m_Page_1_StageList.Count; i++) {
                m_Page_1_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_15");
            }
            for (int i = 0; i < m_Page_2_StageList.Count; i++) {
                m_Page_2_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_15");
            }
            for (int i = 0; i < m_Page_3_StageList.Count; i++) {
                m_Page_3_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_15");
            }
            for (int i = 0; i < m_Page_4_StageList.Count; i++) {
                m_Page_4_StageList[i].GetComponent<Animator>().SetTrigger("_Idle_15");
            }
        }
    }

    /// <summary>
    /// Plays the back sound and fires a back trigger on every button on all four pages, choosing
    /// the trigger name by chapter the same way Set_Ani does. It leaves the page index, the
    /// positions and the busy flag untouched.
    /// </summary>
    public void Back() {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_StageBack);
        if (Common.Shared.m_SelectChapter <= 2) {
            for (int i = 0; i < m_Page_1_StageList.Count; i++) {
                m_Page_1_StageList[i].GetComponent<Animator>().SetTrigger("_Back");
            }
            for (int i = 0; i < m_Page_2_StageList.Count; i++) {
                m_Page_2_StageList[i].GetComponent<Animator>().SetTrigger("_Back");
            }
            for (int i = 0; i < m_Page_3_StageList.Count; i++) {
                m_Page_3_StageList[i].GetComponent<Animator>().SetTrigger("_Back");
            }
            for (int i = 0; i < m_Page_4_StageList.Count; i++) {
                m_Page_4_StageList[i].GetComponent<Animator>().SetTrigger("_Back");
            }
        }
        else if (Common.Shared.m_SelectChapter == 3) {
            for (int i = 0; i < m_Page_1_StageList.Count; i++) {
                m_Page_1_StageList[i].GetComponent<Animator>().SetTrigger("_Back_19");
            }
            for (int i = 0; i < m_Page_2_StageList.Count; i++) {
                m_Page_2_StageList[i].GetComponent<Animator>().SetTrigger("_Back_19");
            }
            for (int i = 0; i < m_Page_3_StageList.Count; i++) {
                m_Page_3_StageList[i].GetComponent<Animator>().SetTrigger("_Back_19");
            }
            for (int i = 0; i < m_Page_4_StageList.Count; i++) {
                m_Page_4_StageList[i].GetComponent<Animator>().SetTrigger("_Back_19");
            }
        }
        else {
            for (int i = 0; i < m_Page_1_StageList.Count; i++) {
                m_Page_1_StageList[i].GetComponent<Animator>().SetTrigger("_Back_15");
            }
            for (int i = 0; i < m_Page_2_StageList.Count; i++) {
                m_Page_2_StageList[i].GetComponent<Animator>().SetTrigger("_Back_15");
            }
            for (int i = 0; i < m_Page_3_StageList.Count; i++) {
                m_Page_3_StageList[i].GetComponent<Animator>().SetTrigger("_Back_15");
            }
            for (int i = 0; i < m_Page_4_StageList.Count; i++) {
                m_Page_4_StageList[i].GetComponent<Animator>().SetTrigger("_Back_15");
            }
        }
    }

    void Update() {
        // While the busy flag is set, a swipe during a slide or a selection is ignored.
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            // Positions come from Camera.main in world space, so the 1.5 threshold below is in
            // world units, not pixels.
            m_TouchBegan = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0)) {
            Vector2 _touchEnded = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A release within 1.5 units of the press is not a swipe, so ordinary taps are left to
            // the button handlers.
            if (Vector2.Distance(m_TouchBegan, _touchEnded) > 1.5f) {
                // A rightward drag shows the previous page. Any other drag, including a vertical
                // one with equal x, shows the next page. At either end the swipe does nothing and
                // plays no sound.
                if (m_TouchBegan.x < _touchEnded.x) {
                    if (m_PageIndex > 0) {
                        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_PageMove);
                        m_PageIndex -= 1;
                        // The indicator jumps at once, while the page content slides in the
                        // coroutine.
                        m_PagePoint.localPosition = m_Page_List[m_PageIndex].localPosition;
                        StartCoroutine("MoveRight");
                    }
                }
                else {
                    if (m_PageIndex < m_Page_List.Count - 1) {
                        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_PageMove);
                        m_PageIndex += 1;
                        m_PagePoint.localPosition = m_Page_List[m_PageIndex].localPosition;
                        StartCoroutine("MoveLeft");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Slides the page strip 1400 units right over about a quarter second, because the lerp
    /// parameter grows by 4 * deltaTime per frame. The busy flag stays set throughout, so no swipe
    /// or tap can start mid-slide. The final assignment snaps to the exact target, because the loop
    /// stops once _time passes 1 and its last lerp may fall short.
    /// </summary>
    IEnumerator MoveRight() {
        Common.Shared.m_isPopupAni = true;
        Vector3 _curPos = m_StagePage.localPosition;
        Vector3 _nextPos = m_StagePage.localPosition + new Vector3(1400f, 0f, 0f);
        float _time = 0f;
        while (_time <= 1f) {
            yield return null;
            m_StagePage.localPosition = Vector3.Lerp(_curPos, _nextPos, _time);
            _time += 4f * Time.deltaTime;
        }
        m_StagePage.localPosition = _nextPos;
        Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Mirror of MoveRight, sliding 1400 units left to reveal the next page.
    /// </summary>
    IEnumerator MoveLeft() {
        Common.Shared.m_isPopupAni = true;
        Vector3 _curPos = m_StagePage.localPosition;
        Vector3 _nextPos = m_StagePage.localPosition - new Vector3(1400f, 0f, 0f);
        float _time = 0f;
        while (_time <= 1f) {
            yield return null;
            m_StagePage.localPosition = Vector3.Lerp(_curPos, _nextPos, _time);
            _time += 4f * Time.deltaTime;
        }
        m_StagePage.localPosition = _nextPos;
        Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Accepts a tap on button _index of the current page only if that sprite's red channel is
    /// above 0.5; Setting's white tint passes and its 0.3 grey does not. On acceptance it raises
    /// the busy flag, starts SelectStageLoop once for the tapped button, sends "_Hide" to every
    /// other button on the page, and disables every collider on the page, the tapped one included.
    /// _index must be within the current page's list.
    /// </summary>
    void Select_Select(int _index) {
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        // This is stored before the tint check, so a tap on a locked button still overwrites it.
        // SelectStageLoop only reads it after an accepted tap.
        m_Select_Index = _index;
        if (m_PageIndex == 0) {
            if (m_Page_1_StageList[_index].GetComponent<UI2DSprite>().color.r > 0.5f) {
                for (int j = 0; j < m_Page_1_StageList.Count; j++) {
                    if (j == _index) {
                        Common.Shared.m_isPopupAni = true;
                        StartCoroutine("SelectStageLoop");
                    }
                    else {
                        m_Page_1_StageList[j].GetComponent<Animator>().SetTrigger("_Hide");
                    }
                    m_Page_1_StageList[j].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
        else if (m_PageIndex == 1) {
            if (m_Page_2_StageList[_index].GetComponent<UI2DSprite>().color.r > 0.5f) {
                for (int j = 0; j < m_Page_2_StageList.Count; j++) {
                    if (j == _index) {
                        Common.Shared.m_isPopupAni = true;
                        StartCoroutine("SelectStageLoop");
                    }
                    else {
                        m_Page_2_StageList[j].GetComponent<Animator>().SetTrigger("_Hide");
                    }
                    m_Page_2_StageList[j].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
        else if (m_PageIndex == 2) {
            if (m_Page_3_StageList[_index].GetComponent<UI2DSprite>().color.r > 0.5f) {
                for (int j = 0; j < m_Page_3_StageList.Count; j++) {
                    if (j == _index) {
                        Common.Shared.m_isPopupAni = true;
                        StartCoroutine("SelectStageLoop");
                    }
                    else {
                        m_Page_3_StageList[j].GetComponent<Animator>().SetTrigger("_Hide");
                    }
                    m_Page_3_StageList[j].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
        else if (m_PageIndex == 3) {
            if (m_Page_4_StageList[_index].GetComponent<UI2DSprite>().color.r > 0.5f) {
                for (int j = 0; j < m_Page_4_StageList.Count; j++) {
                    if (j == _index) {
                        Common.Shared.m_isPopupAni = true;
                        StartCoroutine("SelectStageLoop");
                    }
                    else {
                        m_Page_4_StageList[j].GetComponent<Animator>().SetTrigger("_Hide");
                    }
                    m_Page_4_StageList[j].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Parameterless entry points for the five button slots: slot 1 maps to index 0, up to slot 5
    /// at index 4.
    /// </summary>
    public void Select_Select_1() {
        Select_Select(0);
    }
    public void Select_Select_2() {
        Select_Select(1);
    }
    public void Select_Select_3() {
        Select_Select(2);
    }
    public void Select_Select_4() {
        Select_Select(3);
    }
    public void Select_Select_5() {
        Select_Select(4);
    }

    /// <summary>
    /// Moves the chosen button from its position to m_Stage_Center over about half a second, since
    /// the parameter grows by 2 * deltaTime per frame. It then snaps the button there and waits
    /// 0.25 seconds. Next it fires the chapter's select trigger, records the stage number, and
    /// schedules the scene change 0.5 seconds later. The busy flag raised by Select_Select stays up
    /// for the whole sequence.
    /// </summary>
    IEnumerator SelectStageLoop() {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        // Stays at the origin if m_PageIndex is outside 0 to 3.
        Vector3 _curPos = Vector3.zero;
        if (m_PageIndex == 0) {
            _curPos = m_Page_1_StageList[m_Select_Index].localPosition;
        }
        else if (m_PageIndex == 1) {
            _curPos = m_Page_2_StageList[m_Select_Index].localPosition;
        }
        else if (m_PageIndex == 2) {
            _curPos = m_Page_3_StageList[m_Select_Index].localPosition;
        }
        else if (m_PageIndex == 3) {
            _curPos = m_Page_4_StageList[m_Select_Index].localPosition;
        }
        float _time = 0f;
        while (_time <= 1f) {
            yield return null;
            if (m_PageIndex == 0) {
                m_Page_1_StageList[m_Select_Index].localPosition = Vector3.Lerp(_curPos, m_Stage_Center.localPosition, _time);
            }
            else if (m_PageIndex == 1) {
                m_Page_2_StageList[m_Select_Index].localPosition = Vector3.Lerp(_curPos, m_Stage_Center.localPosition, _time);
            }
            else if (m_PageIndex == 2) {
                m_Page_3_StageList[m_Select_Index].localPosition = Vector3.Lerp(_curPos, m_Stage_Center.localPosition, _time);
            }
            else if (m_PageIndex == 3) {
                m_Page_4_StageList[m_Select_Index].localPosition = Vector3.Lerp(_curPos, m_Stage_Center.localPosition, _time);
            }
            _time += 2f * Time.deltaTime;
        }
        if (m_PageIndex == 0) {
            m_Page_1_StageList[m_Select_Index].localPosition = m_Stage_Center.localPosition;
        }
        else if (m_PageIndex == 1) {
            m_Page_2_StageList[m_Select_Index].localPosition = m_Stage_Center.localPosition;
        }
        else if (m_PageIndex == 2) {
            m_Page_3_StageList[m_Select_Index].localPosition = m_Stage_Center.localPosition;
        }
        else if (m_PageIndex == 3) {
            m_Page_4_StageList[m_Select_Index].localPosition = m_Stage_Center.localPosition;
        }

        yield return (new WaitForSeconds(0.25f));

        if (Common.Shared.m_SelectChapter <= 2) {
            if (m_PageIndex == 0) {
                m_Page_1_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select");
            }
            else if (m_PageIndex == 1) {
                m_Page_2_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select");
            }
            else if (m_PageIndex == 2) {
                m_Page_3_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select");
            }
            else if (m_PageIndex == 3) {
                m_Page_4_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select");
            }
        }
        else if (Common.Shared.m_SelectChapter == 3) {
            if (m_PageIndex == 0) {
                m_Page_1_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_19");
            }
            else if (m_PageIndex == 1) {
                m_Page_2_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_19");
            }
            else if (m_PageIndex == 2) {
                m_Page_3_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_19");
            }
            else if (m_PageIndex == 3) {
                m_Page_4_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_19");
            }
        }
        else {
            if (m_PageIndex == 0) {
                m_Page_1_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_15");
            }
            else if (m_PageIndex == 1) {
                m_Page_2_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_15");
            }
            else if (m_PageIndex == 2) {
                m_Page_3_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_15");
            }
            else if (m_PageIndex == 3) {
                m_Page_4_StageList[m_Select_Index].GetComponent<Animator>().SetTrigger("_Select_15");
            }
        }
        
        // Inverse of Setting's numbering. For example, chapter 1, page 1, third button gives 5 * 1
        // + 2 + 1 = 8, the same stage whose "Stage_8_Open" entry lit the button. A chapter outside
        // 1 to 7 leaves m_SelectStage unchanged.
        if (Common.Shared.m_SelectChapter == 1) {
            Common.Shared.m_SelectStage = (5 * m_PageIndex) + m_Select_Index + 1;
        }
        else if (Common.Shared.m_SelectChapter == 2) {
            Common.Shared.m_SelectStage = 14 + (5 * m_PageIndex) + m_Select_Index + 1;
        }
        else if (Common.Shared.m_SelectChapter == 3) {
            Common.Shared.m_SelectStage = 28 + (3 * m_PageIndex) + m_Select_Index + 1;
        }
        else if (Common.Shared.m_SelectChapter == 4) {
            Common.Shared.m_SelectStage = 36 + (3 * m_PageIndex) + m_Select_Index + 1;
        }
        else if (Common.Shared.m_SelectChapter == 5) {
            Common.Shared.m_SelectStage = 47 + (3 * m_PageIndex) + m_Select_Index + 1;
        }
        else if (Common.Shared.m_SelectChapter == 6) {
            Common.Shared.m_SelectStage = 53 + (3 * m_PageIndex) + m_Select_Index + 1;
        }
        else if (Common.Shared.m_SelectChapter == 7) {
            Common.Shared.m_SelectStage = 63 + (3 * m_PageIndex) + m_Select_Index + 1;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_StageSelect);
        // Invoke schedules the handoff and returns, so this coroutine finishes before
        // Set_Scene_InGame runs.
        Invoke("Set_Scene_InGame", 0.5f);
    }

    /// <summary>
    /// Clears the busy flag just before StageSelectManager's fade coroutine raises it again. That
    /// manager then fades to black and loads the game scene.
    /// </summary>
    void Set_Scene_InGame() {
        Common.Shared.m_isPopupAni = false;
        StageSelectManager.GetInstance().Scene_InGame();
    }
}
