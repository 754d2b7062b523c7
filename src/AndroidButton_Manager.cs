using System.Collections.Generic;
using COMMON;
using UnityEngine;

/// <summary>
/// Keeps the open popups as a stack and answers the back key: it closes the popup in front, or,
/// with none open, does the current screen's back action.
/// </summary>
public class AndroidButton_Manager : MonoBehaviour
{
    private static AndroidButton_Manager _instance = null;
    private static GameObject _container;

    private Stack<GameObject> m_StateStack = new Stack<GameObject>();
    private eSceneType m_SceneState = eSceneType.eTitle;

    private void OnDestroy()
    {
        _container = null;
        _instance = null;
    }

    /// <summary>
    /// Creates a host object on first use, as DataManager.Shard does.
    /// </summary>
    public static AndroidButton_Manager GetInstance()
    {
        if (_instance == null)
        {
            _container = new GameObject();
            _container.name = "AndroidButton_ManagerContainer";
            _instance = _container.AddComponent(typeof(AndroidButton_Manager)) as AndroidButton_Manager;
        }

        return _instance;
    }

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Common.Shared.m_isPopupAni)
            {
                return;
            }

            if (m_StateStack.Count > 0)
            {
                PopState();
                return;
            }

            switch (m_SceneState)
            {
                case eSceneType.eChapter:
                    FindObjectOfType<Select_Chapter>().Show_ExitPopup();
                    break;
                case eSceneType.eMainMenu:
                    FindObjectOfType<StageSelectManager>().Back_Scene();
                    break;
                case eSceneType.eInGame:
                    FindObjectOfType<InGameManager>().Show_PopupExit();
                    break;
            }
        }
    }

    /// <summary>
    /// A new screen starts with no popup open.
    /// </summary>
    public void SetSceneState(eSceneType _sceneType)
    {
        m_SceneState = _sceneType;
        m_StateStack.Clear();

        // The music follows the screen; SoundManager reads this state in its Update, so it is
        // made here if nothing has played yet.
        SoundManager.GetInstance();
    }

    public eSceneType GetSceneState()
    {
        return m_SceneState;
    }

    public void PushState(GameObject _popup)
    {
        m_StateStack.Push(_popup);

        // In game the inventory button turns into the close button while any popup is open.
        if (m_StateStack.Count == 1 && m_SceneState == eSceneType.eInGame)
        {
            FindObjectOfType<InGameManager>().Show_PopupCloseButton();
        }
    }

    /// <summary>
    /// Hides the popup opened last. With none open it does nothing.
    /// </summary>
    public void PopState()
    {
        if (m_StateStack.Count == 0)
        {
            return;
        }

        GameObject t_Popup = m_StateStack.Pop();
        t_Popup.GetComponent<UI_Popup_Base>().Pop_Hide_Popup();

        if (m_StateStack.Count == 0 && m_SceneState == eSceneType.eInGame)
        {
            FindObjectOfType<InGameManager>().Show_MenuButton();
        }
    }

    public int Get_StateCount()
    {
        return m_StateStack.Count;
    }
}
