using COMMON;
using UnityEngine;

/// <summary>
/// The chapter view of the stage select screen. Picking a chapter opens its stage page through
/// Stage_Detail_Controller, and Back_StageSelect returns to the chapter view.
/// </summary>
public class Chapter_Detail_Controller : MonoBehaviour {
    [SerializeField]
    GameObject                  m_ChapterView;
    [SerializeField]
    Stage_Detail_Controller     m_Stage_Detail_Controller;
    [SerializeField]
    GameObject                  m_Back;
    int                         m_StageIndex = -1;

    /// <summary>
    /// The open stage page (chapter - 1), or -1 while the chapter view is shown.
    /// </summary>
    public int Get_StageIndex() {
        return m_StageIndex;
    }

    void Select_Chapter(int _chapter) {
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        Common.Shared.m_SelectChapter = _chapter;
        m_StageIndex = _chapter - 1;
        m_ChapterView.SetActive(false);
        m_Stage_Detail_Controller.gameObject.SetActive(true);
        m_Stage_Detail_Controller.Setting();
        m_Stage_Detail_Controller.Set_Ani();
        m_Back.SetActive(true);
    }

    public void Select_Chapter_1() {
        Select_Chapter(1);
    }
    public void Select_Chapter_2() {
        Select_Chapter(2);
    }
    public void Select_Chapter_3() {
        Select_Chapter(3);
    }
    public void Select_Chapter_4() {
        Select_Chapter(4);
    }
    public void Select_Chapter_5() {
        Select_Chapter(5);
    }
    public void Select_Chapter_6() {
        Select_Chapter(6);
    }
    public void Select_Chapter_7() {
        Select_Chapter(7);
    }

    public void Back_StageSelect() {
        m_Stage_Detail_Controller.Back();
        m_Stage_Detail_Controller.gameObject.SetActive(false);
        m_ChapterView.SetActive(true);
        m_StageIndex = -1;
    }

    /// <summary>
    /// Re-tints the stage page after saved data has been restored.
    /// </summary>
    public void Set_Setting() {
        m_Stage_Detail_Controller.Setting();
    }
}
