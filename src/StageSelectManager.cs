/*
 * Runs the stage-select scene: it loads stage and user data on startup, grants coins for the free
 * reward video, handles the back button, and fades to black before loading "Scene_InGame".
 * Common.Shared.m_isPopupAni works as a shared busy flag. While it is true, Back_Scene and
 * Set_Select_Free return at once, and the ad and fade flows set and clear it.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class StageSelectManager : MonoBehaviour {
    static StageSelectManager       instance = null;
    [SerializeField]
    GameObject                      m_Back;
    [SerializeField]
    Chapter_Detail_Controller       m_Chapter_Detail_Controller;
    [SerializeField]
    Popup_Text                      m_Popup_Text;
    [SerializeField]
    UI2DSprite                      m_Black;
    public GameObject               m_Loading;
    [SerializeField]
    Popup_Exit                      m_Popup_Exit;
    [SerializeField]
    UI_Popup_Base                   m_VideoRewardPopup;
    /// <summary>
    /// Looks up the scene's instance on the first call and caches it. If none exists it logs an
    /// error and returns null.
    /// </summary>
    public static StageSelectManager    GetInstance() {
        if (!instance) {
            instance = FindObjectOfType<StageSelectManager>();
            if (!instance) {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    void Awake() {
        AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eMainMenu);
        Common.Shared.Load_StageDataList();
        UserData.ClearHandler();
    }

    void Start() {
        UserData.LoadData();
    }

    /// <summary>
    /// Clears the busy flag that Set_Select_Free raised, then shows the reward popup and adds 3
    /// coins.
    /// </summary>
    public void Get_VideoAd_Complete() {
        Common.Shared.m_isPopupAni = false;
        m_VideoRewardPopup.Show_NoAniCheck_Popup();
        UserData.coin += 3;
    }

    public void Set_Select_Free() {
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        // With no network the ad is not requested and a failure popup is shown instead, so the
        // busy flag stays false.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Common.Shared.m_isPopupAni = true;
            AdsManager.GetInstance().ShowRewardAd(eRewardVideoType.eVideo_Inapp_MainMenu);
        }
        else {
            m_Popup_Text.Show_Popup();
            m_Popup_Text.Set_Network_Failed();
        }
    }

    IEnumerator Select_Stage_Loop() {
        Common.Shared.m_isPopupAni = true;
        m_Black.gameObject.SetActive(true);
        float m_BlackFadeTimer = 0f;
        // Alpha rises by Time.deltaTime each frame, so the fade takes about one second before the
        // scene loads.
        while (m_BlackFadeTimer <= 1f) {
            yield return null;
            m_Black.color = Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), m_BlackFadeTimer);
            m_BlackFadeTimer += 1f * Time.deltaTime;
        }
        m_Black.color = new Color(0f, 0f, 0f, 1f);
        Common.Shared.m_isPopupAni = false;
        SceneManager.LoadScene("Scene_InGame");
    }

    public void Scene_InGame() {
        StartCoroutine("Select_Stage_Loop");
    }

    public void Back_Scene() {
        if (Common.Shared.m_isPopupAni) {
            return;
        }
        // A stage index above -1 hides m_Back and returns to stage selection through the chapter
        // controller. At -1 or below, the exit popup opens.
        if (m_Chapter_Detail_Controller.Get_StageIndex() > -1) {
            m_Back.SetActive(false);
            m_Chapter_Detail_Controller.Back_StageSelect();
        }
        else {
            m_Popup_Exit.Show_Popup();
        }
    }
}
