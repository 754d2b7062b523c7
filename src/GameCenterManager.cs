/*
 * Connects the game to platform game services for login, leaderboard scores and achievements, and
 * to Google Play Games saved games for a single cloud save file. Awake keeps one persistent
 * instance, fills the achievement and leaderboard lookup arrays and activates Play Games with
 * saved games enabled. A cloud load or save is a chain of callbacks that share isProcessing and
 * loadedData. The start method sets them, the open, read or commit callbacks pass the data on, and
 * the last callback clears isProcessing and hides the StageSelectManager loading object.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames; // This is needed so we can cast
using GooglePlayGames.BasicApi; // To get DataSource enum
using UnityEngine.SocialPlatforms.GameCenter;
using System.Text;
using COMMON;


public class GameCenterManager : MonoBehaviour
{
    private Common m_Common = null;
    private DataManager m_DataManager = null;


    private static GameCenterManager instance;

	private bool _isFirstLoginCheck;

    /// <summary>
    /// These index-to-enum tables are built in Awake, and calls pick an entry by
    /// indexNumberAchievements or indexNumberLeaderboards.
    /// </summary>
    AchievementNames[] allAchievements;
    LeaderboardNames[] allLeaderboards;

    int indexNumberAchievements;
    int indexNumberLeaderboards;

    /// <summary>
    /// This is true from the start of a cloud load or save until its last callback runs, and
    /// LoadFromCloud will not start while it is set.
    /// </summary>
    public bool isProcessing { get; private set; }
    private const string m_saveFileName = "game_save_data";
    /// <summary>
    /// Holds the text read by a load, and during a save the text waiting to be written.
    /// </summary>
    public string loadedData { get; private set; }

    public static GameCenterManager GetInstance()
    {
        // The scene is searched only while the static field is unset, and the result is null if no
        // active GameCenterManager exists.
        if (!instance)
        {
            instance = FindObjectOfType(typeof(GameCenterManager)) as GameCenterManager;
        }
        return instance;
    }


    private void OnDestroy()
    {
        m_Common = null;
        m_DataManager = null;
        // A duplicate destroyed in Awake leaves the kept instance in place.
        if (instance == this)
        {
            instance = null;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // A second copy removes its whole GameObject, unlike DataManager, which removes only its
        // component.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        m_Common = Common.Shared;
        m_DataManager = DataManager.Shard;



        // The array holds (AchievementNames)0 to count − 1, so it matches the enum's members only
        // when they are numbered from 0 without gaps.
        int allAchievementsLength = System.Enum.GetValues(typeof(AchievementNames)).Length;
        allAchievements = new AchievementNames[allAchievementsLength];
        for (int i = 0; i < allAchievementsLength; ++i)
        {
            allAchievements[i] = (AchievementNames)i;
        }

        int allLeaderboardsLength = System.Enum.GetValues(typeof(LeaderboardNames)).Length;
        allLeaderboards = new LeaderboardNames[allLeaderboardsLength];
        for (int i = 0; i < allLeaderboardsLength; ++i)
        {
            allLeaderboards[i] = (LeaderboardNames)i;
        }


        // Create client configuration
        PlayGamesClientConfiguration config;
        // EnableSavedGames is what makes the SavedGame client used by the cloud methods available.
        config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames().Build();

        // Initialising and then activating makes PlayGamesPlatform the Social.Active that the
        // cloud methods cast to.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = false;

        // Activate the Play Games platform
        PlayGamesPlatform.Activate();

    }

    #region Login
    public void LogIn()
    {
        
        // A login starts only when the player is logged out, and its outcome goes to LoginResult.
        if (GameServices.Instance.IsLoggedIn() == false)
        {
            GameServices.Instance.LogIn(LoginResult);
        }


    }

    private void LoginResult(bool success)
    {
        if (success)
        {
           
        }
        else
        {
           
        }

    }
    #endregion
    #region LeaderBoard

    public void Show_LeaderBoard()
    {
        
        // When the player is logged out this only starts a login, so showing the leaderboard UI
        // takes a second call after the login succeeds.
        if (GameServices.Instance.IsLoggedIn() == false)
        {
            GameServices.Instance.LogIn(LoginResult);
        }
		else
		{
            GameServices.Instance.ShowLeaderboadsUI();
        }
    }

    public void Set_LeaderBoard_Score(long _bestScore)
    {
        // BestScore is a running total: the passed value is added to it, saved and then submitted.
        // With 120 stored and 30 passed, 150 is saved and submitted; with nothing stored, 30 is.
        // long.Parse throws if the stored text is not a number.
        string t_BestInitScore = DataManager.Shard.Load_Data("BestScore");
        long t_BestScore = 0;
        
        if(t_BestInitScore == null)
        {
            t_BestScore = _bestScore;
        }
        else
        {
            t_BestScore = long.Parse(t_BestInitScore);
            t_BestScore += _bestScore;
        }
        
        DataManager.Shard.Save_Data("BestScore", t_BestScore.ToString());
        GameServices.Instance.SubmitScore(t_BestScore, allLeaderboards[indexNumberLeaderboards], ScoreSubmitted);
    }

    void ScoreSubmitted(bool success, GameServicesError message)
    {
        if (success)
        {
            
        }
        else
        {
            Debug.LogError("Score failed to submit: " + message);
        }
    }

    #endregion

    #region Achivement


    public void Show_Achivement()
    {

        
        if (GameServices.Instance.IsLoggedIn() == false)
        {
            GameServices.Instance.LogIn(LoginResult);
        }
        else
        {
            GameServices.Instance.ShowAchievementsUI();
        }
    }

    public void Clear_Achivement_Stage()
    {
        // Chapters 1 to 7 map to achievement indexes 0 to 6, so chapter 3 submits
        // allAchievements[2]. Any other chapter keeps the index left by the previous submission.
        if (Common.Shared.m_SelectChapter == 1)
        {
            indexNumberAchievements =0;
        }
        else if (Common.Shared.m_SelectChapter == 2)
        {
            indexNumberAchievements = 1;
        }
        else if (Common.Shared.m_SelectChapter == 3)
        {
            indexNumberAchievements = 2;
        }
        else if (Common.Shared.m_SelectChapter == 4)
        {
            indexNumberAchievements = 3;
        }
        else if (Common.Shared.m_SelectChapter == 5)
        {
            indexNumberAchievements = 4;
        }
        else if (Common.Shared.m_SelectChapter == 6)
        {
            indexNumberAchievements = 5;
        }
        else if (Common.Shared.m_SelectChapter == 7)
        {
            indexNumberAchievements = 6;
        }

        GameServices.Instance.SubmitAchievement(allAchievements[indexNumberAchievements], AchievementSUbmitted);
    }

    public void Clear_Ios_Achivement(int _index, double _score)
    {
        // _index must lie within allAchievements, or the lookup throws IndexOutOfRangeException.
        indexNumberAchievements = _index;
        GameServices.Instance.SubmitAchievement(allAchievements[indexNumberAchievements], AchievementSUbmitted);
    }

    void AchievementSUbmitted(bool success, GameServicesError message)
    {
        if (success)
        {
            

        }
        else
        {
            Debug.LogError("Achivement failed to submit: " + message);
        }
    }

    

    #endregion
    #region Cloud saving
    /// <summary>
    /// On null, loadedData stays as the load left it (null), so nothing is passed on.
    /// </summary>
    private void ProcessCloudData(byte[] cloudData)
    {
        if (cloudData == null)
        {
            Debug.Log("No Data saved to the cloud");
            return;
        }

        // The bytes are decoded as UTF-8, matching StringToBytes on the save side.
        loadedData = BytesToString(cloudData);
    }



    public void LoadFromCloud(Action<string> afterLoadAction)
    {
        // The call is refused while another cloud operation runs or when the player is logged out.
        // In both cases the loading object is hidden, a login is attempted and afterLoadAction is
        // not called.
        if (GameServices.Instance.IsLoggedIn() && !isProcessing)
        {
            StartCoroutine(LoadFromCloudRoutin(afterLoadAction));
        }
        else
        {

            StageSelectManager.GetInstance().m_Loading.SetActive(false);
            LogIn(); 
        }
    }

    IEnumerator LoadFromCloudRoutin(Action<string> loadAction)
    {
        // Clearing loadedData keeps text from an earlier load or save from reaching loadAction if
        // this load fails.
        isProcessing = true;
        loadedData = null;
        Debug.Log("Loading game progress from the cloud.");

        (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(m_saveFileName, GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork,
        GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OnFileOpenToLoad);
        // Waits frame by frame until OnGameLoad, or a failed open, clears isProcessing.
        while (isProcessing)
        {
            yield return null;
        }
        // Only data read by this load is passed on; a failed open or read passes nothing.
        if (loadedData != null)
        {
            // loadAction runs inside the coroutine, one frame or more after OnGameLoad has cleared
            // isProcessing.
            loadAction(loadedData);
        }
    }
    
    public void SaveToCloud(string dataToSave)
    {
        if (GameServices.Instance.IsLoggedIn())
        {
            // loadedData holds the outgoing text until OnFileOpenToSave encodes it.
            loadedData = dataToSave;
            isProcessing = true;
            (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(m_saveFileName, GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OnFileOpenToSave);
        }
        else
        {

            StageSelectManager.GetInstance().m_Loading.SetActive(false);
            LogIn();

        }
    }

   

    private void OnFileOpenToSave(SavedGameRequestStatus status, ISavedGameMetadata metaData)
    {
        
        if (status == SavedGameRequestStatus.Success)
        {
            
            byte[] dataToSave = StringToBytes(loadedData);

            // An empty metadata update is committed, so only the file contents change.
            SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().Build();

            (Social.Active as PlayGamesPlatform).SavedGame.CommitUpdate(metaData, updatedMetadata, dataToSave, OnGameSave);
        }
        else
        {
            
            // Clearing isProcessing on a failed open lets later loads start; no commit follows.
            isProcessing = false;
            StageSelectManager.GetInstance().m_Loading.SetActive(false);
            Debug.LogWarning("Error opening Saved Game" + status);
        }
    }

    private void OnFileOpenToLoad(SavedGameRequestStatus status, ISavedGameMetadata metaData)
    {
        // On success the read continues in OnGameLoad, which finishes the load.
        if (status == SavedGameRequestStatus.Success)
        {
            
            (Social.Active as PlayGamesPlatform).SavedGame.ReadBinaryData(metaData, OnGameLoad);
        }
        else
        {
            
            // A failed open ends the load here: clearing isProcessing lets the waiting coroutine
            // finish with loadedData still null.
            isProcessing = false;
            StageSelectManager.GetInstance().m_Loading.SetActive(false);
            Debug.LogWarning("Error opening Saved Game" + status);
        }
    }

    private void OnGameLoad(SavedGameRequestStatus status, byte[] bytes)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ProcessCloudData(bytes);

        }
        else
        {
            Debug.LogWarning("Error Saving" + status);
        }

        // isProcessing is cleared after both success and failure, so the coroutine stops waiting
        // in either case.
        isProcessing = false;

        StageSelectManager.GetInstance().m_Loading.SetActive(false);
    }

    private void OnGameSave(SavedGameRequestStatus status, ISavedGameMetadata metaData)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.LogWarning("Error Saving" + status);
        }

        isProcessing = false;

        StageSelectManager.GetInstance().m_Loading.SetActive(false);
    }

    private byte[] StringToBytes(string stringToConvert)
    {
        return Encoding.UTF8.GetBytes(stringToConvert);
    }

    private string BytesToString(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    #endregion
}
