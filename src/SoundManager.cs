using System;
using System.Collections.Generic;
using COMMON;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the shared sounds, the current stage's sounds on a few channels, and one background
/// music per screen. The music and effect switches are saved through DataManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance = null;
    private static GameObject _container;

    private const int STAGE_CHANNEL_COUNT = 8;

    private AudioSource m_CommonSource;
    private AudioSource m_BGMSource;
    private List<AudioSource> m_StageSourceList = new List<AudioSource>();

    private Dictionary<string, AudioClip> m_ClipList = new Dictionary<string, AudioClip>();

    /// <summary>
    /// The sound names of the stage in m_StageClipStage, indexed by eSE_InGame value.
    /// </summary>
    private List<string> m_StageClipList = new List<string>();
    private int m_StageClipStage = -1;

    private int m_SE_Index = -1;
    private int m_LoopIndex = -1;

    private bool m_IsBGM = true;
    private bool m_IsEffect = true;

    /// <summary>
    /// The screen whose music is set on m_BGMSource.
    /// </summary>
    private eSceneType m_BGMScene = eSceneType.ePermission;

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        _container = null;
        _instance = null;
    }

    /// <summary>
    /// Creates a host object on first use, as DataManager.Shard does. It is kept across scene
    /// loads, so objects torn down with a scene still reach it from OnDisable.
    /// </summary>
    public static SoundManager GetInstance()
    {
        if (_instance == null)
        {
            _container = new GameObject();
            _container.name = "SoundManagerContainer";
            _instance = _container.AddComponent(typeof(SoundManager)) as SoundManager;
        }

        return _instance;
    }

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        m_CommonSource = gameObject.AddComponent<AudioSource>();
        m_BGMSource = gameObject.AddComponent<AudioSource>();
        m_BGMSource.loop = true;
        for (int i = 0; i < STAGE_CHANNEL_COUNT; i++)
        {
            m_StageSourceList.Add(gameObject.AddComponent<AudioSource>());
        }

        // Both switches are on until the player turns one off.
        string t_BGM = DataManager.Shard.Load_Data("Sound_BGM");
        if (t_BGM != null)
            m_IsBGM = bool.Parse(t_BGM);

        string t_Effect = DataManager.Shard.Load_Data("Sound_Effect");
        if (t_Effect != null)
            m_IsEffect = bool.Parse(t_Effect);

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void Update()
    {
        eSceneType t_Scene = AndroidButton_Manager.GetInstance().GetSceneState();
        if (t_Scene != m_BGMScene)
        {
            m_BGMScene = t_Scene;
            Play_BGM();
        }
    }

    /// <summary>
    /// A stage's sounds end with its scene, loops included.
    /// </summary>
    private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
    {
        for (int i = 0; i < m_StageSourceList.Count; i++)
        {
            m_StageSourceList[i].Stop();
            m_StageSourceList[i].loop = false;
        }
    }

    private void Play_BGM()
    {
        m_BGMSource.Stop();

        string t_Name = null;
        switch (m_BGMScene)
        {
            case eSceneType.eChapter:
                t_Name = "bgm_chapter";
                break;
            case eSceneType.eMainMenu:
                t_Name = "bgm_stageselect";
                break;
            case eSceneType.eInGame:
                t_Name = "bgm_ingame";
                break;
        }

        if (t_Name == null)
            return;

        m_BGMSource.clip = Get_Clip(t_Name);
        if (m_IsBGM)
        {
            m_BGMSource.Play();
        }
    }

    private AudioClip Get_Clip(string _name)
    {
        AudioClip t_Clip;
        if (!m_ClipList.TryGetValue(_name, out t_Clip))
        {
            t_Clip = Resources.Load<AudioClip>(_name);
            m_ClipList.Add(_name, t_Clip);
        }
        return t_Clip;
    }

    /// <summary>
    /// The current stage's list comes from the eSE_InGame members named eSE_S{stage}_{sound}: the
    /// member's value is the index and the rest of its name the sound, e.g. eSE_S13_snd_e01 = 7.
    /// </summary>
    private AudioClip Get_StageClip(eSE_InGame _se)
    {
        int t_Stage = InGameManager.CurStage;
        if (t_Stage != m_StageClipStage)
        {
            m_StageClipList.Clear();
            string t_Prefix = "eSE_S" + t_Stage.ToString() + "_";
            foreach (string t_Name in Enum.GetNames(typeof(eSE_InGame)))
            {
                if (t_Name.StartsWith(t_Prefix))
                {
                    int t_Index = (int)Enum.Parse(typeof(eSE_InGame), t_Name);
                    while (m_StageClipList.Count <= t_Index)
                    {
                        m_StageClipList.Add(null);
                    }
                    m_StageClipList[t_Index] = t_Name.Substring(t_Prefix.Length);
                }
            }
            m_StageClipStage = t_Stage;
        }

        return Get_Clip(m_StageClipList[(int)_se]);
    }

    /// <summary>
    /// A free channel. When every channel is busy, the next one after the last used that is not
    /// looping, so a loop plays on until it is stopped.
    /// </summary>
    private int Get_FreeChannel()
    {
        int t_Count = m_StageSourceList.Count;
        for (int i = 0; i < t_Count; i++)
        {
            if (!m_StageSourceList[i].isPlaying)
            {
                return i;
            }
        }
        for (int n = 1; n <= t_Count; n++)
        {
            int t_Channel = (m_SE_Index + n) % t_Count;
            if (!m_StageSourceList[t_Channel].loop)
            {
                return t_Channel;
            }
        }
        return (m_SE_Index + 1) % t_Count;
    }

    private int Play_Stage(eSE_InGame _se, bool _isLoop)
    {
        if (!m_IsEffect)
        {
            return -1;
        }

        int t_Channel = Get_FreeChannel();
        AudioSource t_Source = m_StageSourceList[t_Channel];
        t_Source.Stop();
        t_Source.clip = Get_StageClip(_se);
        t_Source.loop = _isLoop;
        t_Source.Play();
        return t_Channel;
    }

    public void Play_Common_SE(eSE _se)
    {
        if (!m_IsEffect)
        {
            return;
        }
        // "eSE_Button" plays the clip "Button".
        m_CommonSource.PlayOneShot(Get_Clip(_se.ToString().Substring(4)));
    }

    /// <summary>
    /// Get_SE_Index answers the channel used, or -1 while effects are off.
    /// </summary>
    public void Play_Stage_SE(eSE_InGame _se)
    {
        m_SE_Index = Play_Stage(_se, false);
    }

    public int Get_SE_Index()
    {
        return m_SE_Index;
    }

    /// <summary>
    /// Returns the channel that loops until Play_Stage_SE_LoopEndStop, or -1 while effects are
    /// off.
    /// </summary>
    public int Play_Stage_SE_Loop(eSE_InGame _se)
    {
        m_SE_Index = Play_Stage(_se, true);
        return m_SE_Index;
    }

    /// <summary>
    /// Stops the channel. -1, a channel out of range and a stopped channel are all left as they
    /// are.
    /// </summary>
    public void Play_Stage_SE_LoopEndStop(int _channel)
    {
        if (_channel < 0 || _channel >= m_StageSourceList.Count)
        {
            return;
        }
        m_StageSourceList[_channel].Stop();
        m_StageSourceList[_channel].loop = false;
    }

    public void Set_LoopIndex(int _index)
    {
        m_LoopIndex = _index;
    }

    public int Get_LoopIndex()
    {
        return m_LoopIndex;
    }

    public void BGM_Active(bool _isOn)
    {
        m_IsBGM = _isOn;
        DataManager.Shard.Save_Data("Sound_BGM", _isOn.ToString());

        if (m_IsBGM)
        {
            if (m_BGMSource.clip != null && !m_BGMSource.isPlaying)
            {
                m_BGMSource.Play();
            }
        }
        else
        {
            m_BGMSource.Stop();
        }
    }

    /// <summary>
    /// Turning effects off also stops the stage sounds that are playing.
    /// </summary>
    public void Effect_Active(bool _isOn)
    {
        m_IsEffect = _isOn;
        DataManager.Shard.Save_Data("Sound_Effect", _isOn.ToString());

        if (!m_IsEffect)
        {
            m_CommonSource.Stop();
            for (int i = 0; i < m_StageSourceList.Count; i++)
            {
                m_StageSourceList[i].Stop();
                m_StageSourceList[i].loop = false;
            }
        }
    }

    public bool IsBGM()
    {
        return m_IsBGM;
    }

    public bool IsEffect()
    {
        return m_IsEffect;
    }
}
