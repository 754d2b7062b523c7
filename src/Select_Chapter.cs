/*
 * Runs the chapter choice screen, where two chapter transforms are animated so that one is in
 * front. Set_Chapter_1_Select, Set_Chapter_2_Select and swipes between Button_Press and
 * Button_Release start a coroutine that slides and scales the other chapter forward. Calling the
 * select method of the front chapter stores its number in Common.Shared.m_SelectChapter, zooms the
 * camera while fading to black and loads Scene_StageSelect. Every coroutine sets
 * Common.Shared.m_isPopupAni while it runs, and the public handlers return early while it is set,
 * so input does not start one animation over another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;
using UnityEngine.SceneManagement;

public class Select_Chapter : MonoBehaviour
{
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private SpriteRenderer m_Black;
    [SerializeField]
    private Transform m_Chapter_1;
    [SerializeField]
    private Transform m_Chapter_2;
    [SerializeField]
    private ShopAskPopupController m_ShopAskPopupController;



    /// <summary>
    /// Records which chapter is in front, 1 or 2; it is set only at the end of Chapter_1_Loop or
    /// Chapter_2_Loop.
    /// </summary>
    private int m_Chapter_Index = 1;
    private Vector3 m_TouchBegan;


    private void Awake()
    {
        AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eChapter);      
    }

    private void Start()
    {
        // Coroutines here are started by method name, so renaming one breaks its StartCoroutine
        // string without a compile error.
        StartCoroutine("StartBlack_Loop");
    }

    private IEnumerator StartBlack_Loop()
    {
        Common.Shared.m_isPopupAni = true;
        float m_BlackFadeTime = 1.0f;
        float m_BlackFadeTimer = 0f;

        while (m_BlackFadeTimer <= m_BlackFadeTime)
        {
            yield return null;
            // The timer is the Lerp fraction, so the overlay goes from opaque to clear over about
            // one second; Lerp clamps fractions above 1.
            m_Black.color = Color.Lerp(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), (m_BlackFadeTimer));
            m_BlackFadeTimer += Time.deltaTime * 1f;
        }

        m_BlackFadeTimer = 0f;
        Common.Shared.m_isPopupAni = false;
    }

    public void Set_Chapter_1_Select()
    {
        if (Common.Shared.m_isPopupAni == true)
            return;

        // Selecting the chapter already in front enters it; selecting the other chapter only
        // brings it forward.
        if(m_Chapter_Index == 1)
        {
            Common.Shared.m_SelectChapter = 1;
            StartCoroutine("Select_Chapter_Loop");
        }
        else
        {
            StartCoroutine("Chapter_1_Loop");
        }
    }

    private IEnumerator Chapter_1_Loop()
    {
        Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Big_Popup);

        float m_FadeTime = 1.0f;
        float m_FadeTimer = 0f;


        while (m_FadeTimer <= m_FadeTime)
        {
            yield return null;
            m_Chapter_1.localPosition = Vector3.Lerp(new Vector3(-325, 43, 0), new Vector3(0, 43, 0), (m_FadeTimer));
            m_Chapter_1.localScale = Vector3.Lerp(new Vector3(1.1f, 1.1f, 0), new Vector3(1f, 1f, 0), (m_FadeTimer));
            m_Chapter_2.localPosition = Vector3.Lerp(new Vector3(0, 43, 0), new Vector3(284, 43, 0), (m_FadeTimer));
            m_Chapter_2.localScale = Vector3.Lerp(new Vector3(1.0f, 1.0f, 0), new Vector3(0.9f, 0.9f, 0), (m_FadeTimer));

            // Advancing at 1.5 per second makes the slide last about 0.67 s, or about 27 frames at
            // 40 fps.
            m_FadeTimer += Time.deltaTime * 1.5f;
        }

        // The last frame's fraction can stop below 1, so the end pose is set exactly: chapter 1
        // centred at scale 1, and chapter 2 at x 284 and scale 0.9.
        m_Chapter_1.localPosition = new Vector3(0, 43, 0);
        m_Chapter_1.localScale = new Vector3(1.0f, 1.0f, 0);
        m_Chapter_2.localPosition = new Vector3(284, 43, 0);
        m_Chapter_2.localScale = new Vector3(0.9f, 0.9f, 0);
        m_Chapter_Index = 1;
        Common.Shared.m_isPopupAni = false;
    }

    public void Set_Chapter_2_Select()
    {
        if (Common.Shared.m_isPopupAni == true)
            return;

        if (m_Chapter_Index == 2)
        {
            Common.Shared.m_SelectChapter = 2;
            StartCoroutine("Select_Chapter_Loop");
        }
        else
        {
            StartCoroutine("Chapter_2_Loop");
        }
    }

    private IEnumerator Chapter_2_Loop()
    {
        Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Big_Popup);

        float m_FadeTime = 1.0f;
        float m_FadeTimer = 0f;


        while (m_FadeTimer <= m_FadeTime)
        {
            yield return null;
            m_Chapter_1.localPosition = Vector3.Lerp(new Vector3(0, 43, 0), new Vector3(-325, 43, 0), (m_FadeTimer));
            m_Chapter_1.localScale = Vector3.Lerp(new Vector3(1.0f, 1.0f, 0), new Vector3(1.1f, 1.1f, 0), (m_FadeTimer));
            m_Chapter_2.localPosition = Vector3.Lerp(new Vector3(284, 43, 0), new Vector3(0, 43, 0), (m_FadeTimer));
            m_Chapter_2.localScale = Vector3.Lerp(new Vector3(0.9f, 0.9f, 0), new Vector3(1f, 1f, 0), (m_FadeTimer));

            m_FadeTimer += Time.deltaTime * 1.5f;
        }

        // This mirrors Chapter_1_Loop: chapter 1 ends at x −325 and scale 1.1, and chapter 2 ends
        // centred at scale 1.
        m_Chapter_1.localPosition = new Vector3(-325, 43, 0);
        m_Chapter_1.localScale = new Vector3(1.1f, 1.1f, 0);
        m_Chapter_2.localPosition = new Vector3(0, 43, 0);
        m_Chapter_2.localScale = new Vector3(1f, 1f, 0);
        m_Chapter_Index = 2;
        Common.Shared.m_isPopupAni = false;
    }

    private IEnumerator Select_Chapter_Loop()
    {
        Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        // The timer counts down at 2 per second until it passes −2, so the zoom lasts about one
        // second, while m_BlackFadeTimer counts real seconds as the fade fraction.
        float m_FadeTime = -2.0f;
        float m_FadeTimer = 0f;
        float m_BlackFadeTimer = 0f;

        while (m_FadeTimer >= m_FadeTime)
        {
            yield return null;
            m_MainCamera.orthographicSize -= Time.deltaTime * 0.2f;
            m_Black.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), (m_BlackFadeTimer));
            m_FadeTimer -= Time.deltaTime * 2f;
            m_BlackFadeTimer += Time.deltaTime * 1;
        }

        // The flag lives in Common, which outlives this scene, so it is cleared before the new
        // scene loads.
        Common.Shared.m_isPopupAni = false;

      

        SceneManager.LoadScene("Scene_StageSelect");
    }


    public void Button_Press()
    {
        if (Common.Shared.m_isPopupAni == true)
            return;

        // Stores the press position in screen pixels for the swipe test in Button_Release.
        m_TouchBegan = Input.mousePosition;
    }

    public void Button_Release()
    {
        if (Common.Shared.m_isPopupAni == true)
            return;

        if (m_Chapter_Index == 1)
        {
            // A swipe needs the release to the left of the press and more than 50 pixels away in
            // any direction. Pressing at (400, 300) and releasing at (330, 300) gives a distance
            // of 70 and brings chapter 2 forward.
            if (m_TouchBegan.x > Input.mousePosition.x && Vector3.Distance(m_TouchBegan, Input.mousePosition) > 50)
            {
                StartCoroutine("Chapter_2_Loop");
            }
        }
        else if (m_Chapter_Index == 2)
        {
            // From chapter 2, the same test with the release to the right of the press brings
            // chapter 1 back.
            if (m_TouchBegan.x < Input.mousePosition.x && Vector3.Distance(m_TouchBegan, Input.mousePosition) > 50)
            {
                StartCoroutine("Chapter_1_Loop");
            }
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void Show_ExitPopup()
    {
        // Exit is passed to the popup as its callback.
        m_ShopAskPopupController.Show_ExitPopup(Exit);
    }
}
