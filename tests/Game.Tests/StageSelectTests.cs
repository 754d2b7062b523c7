/*
 * Builds the stage-select scene by hand from Unity objects and checks how its manager, chapter
 * controller and stage controller respond to chapter choices, swipes, stage taps, the Escape key
 * and the free-coin button. Build wires each component's private fields by name through
 * TestHelpers' Set chain and then runs one frame. The tests read their results from the shared
 * Common.Shared state, from DataManager's saved values, from UserData coins and from the scene
 * requests. Each test calls TestHelpers.Reset before Build, so values saved between Reset and
 * Build are already present during that first frame. The fields keep the built pieces so that
 * helpers such as Tint, and the asserts, can reach them afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Ads;
using COMMON;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageSelectTests
{
    StageSelectManager m_Manager;
    Chapter_Detail_Controller m_Chapters;
    Stage_Detail_Controller m_Stages;
    GameObject m_ChapterView, m_Back;
    Transform m_StagePage;
    /// <summary>
    /// Stage transforms indexed as m_Pages[page][slot]. Build appends one list per page, and Tint
    /// and the trigger asserts read from it.
    /// </summary>
    List<List<Transform>> m_Pages = new List<List<Transform>>();
    Popup_Text m_Popup_Text;
    Popup_Exit m_Popup_Exit;
    UI_Popup_Base m_VideoReward;

    /// <summary>
    /// "Scene_StageSelect": the chapter view, a stage page of three pages (5, 5 and 4 stages) and the
    /// manager's popups, then one frame.
    /// </summary>
    void Build()
    {
        // The camera is tagged so that Camera.main finds it.
        TestHelpers.Make<Camera>("Main Camera").tag = "MainCamera";
        // The back button starts hidden. The tests assert that choosing a chapter shows it and
        // that Escape hides it again.
        m_Back = HiddenObject("Back");
        m_ChapterView = new GameObject("ChapterView");
        m_StagePage = new GameObject("StagePage").transform;
        List<Transform> t_PageList = Enumerable.Range(0, 3).Select(i => new GameObject("Page_" + i).transform).ToList();
        for (int i = 0; i < 3; i++)
        {
            // The three page anchors sit 30 units apart at y -300.
            t_PageList[i].localPosition = new Vector3(30 * i, -300, 0);
            // Pages 0 and 1 get five stages and page 2 gets four, for 14 slots in all.
            m_Pages.Add(Enumerable.Range(0, i < 2 ? 5 : 4).Select(j => Stage(i, j)).ToList());
        }
        // The stage controller starts inactive. Select_Chapter_2 is asserted to activate it, and
        // the Escape test asserts that it is hidden again. Each Set name must match a private
        // field of the controller.
        m_Stages = Hidden<Stage_Detail_Controller>("Stage_Detail_Controller", c => c.Set("m_PagePoint", new GameObject("PagePoint").transform)
            .Set("m_StagePage", m_StagePage).Set("m_Stage_Center", new GameObject("Center").transform).Set("m_Page_List", t_PageList)
            .Set("m_Page_1_StageList", m_Pages[0]).Set("m_Page_2_StageList", m_Pages[1]).Set("m_Page_3_StageList", m_Pages[2]));
        m_Chapters = TestHelpers.Make<Chapter_Detail_Controller>("Chapter_Detail_Controller", c => c
            .Set("m_ChapterView", m_ChapterView).Set("m_Stage_Detail_Controller", m_Stages).Set("m_Back", m_Back));
        m_Popup_Text = Hidden<Popup_Text>("Popup_Text", p => p.Set("m_RewardObj", new GameObject("Reward")).Set("m_CoinCount", TestHelpers.Make<UILabel>())
            .Set("m_CoinText", TestHelpers.Make<UILabel>()).Set("m_NormalObj", new GameObject("Normal")).Set("m_NormalText", TestHelpers.Make<UILabel>()));
        m_Popup_Exit = Hidden<Popup_Exit>("Popup_Exit", p => p.Set("m_Text", TestHelpers.Make<UILabel>()));
        m_VideoReward = Hidden<UI_Popup_Base>("VideoRewardPopup");
        m_Manager = TestHelpers.Make<StageSelectManager>("StageSelectManager", m => m.Set("m_Back", m_Back)
            .Set("m_Chapter_Detail_Controller", m_Chapters).Set("m_Popup_Text", m_Popup_Text).Set("m_Black", Hidden<UI2DSprite>("Black"))
            .Set("m_Popup_Exit", m_Popup_Exit).Set("m_VideoRewardPopup", m_VideoReward));
        // One 0.02-second step runs before any assert. The first-launch test reads m_StageDataList
        // straight after Build, so it depends on this step.
        TestHelpers.Run(0.02f);
    }

    Transform Stage(int _page, int _slot)
    {
        // Each stage has an Animator, whose Triggers the tests inspect, and a BoxCollider2D, whose
        // enabled flag is checked after a locked stage is chosen. Each stage is parented to
        // m_StagePage, so moving the strip moves every stage with it.
        UI2DSprite t_Stage = TestHelpers.Make<UI2DSprite>("Stage_" + _page + "_" + _slot, s =>
        {
            s.gameObject.AddComponent<Animator>();
            s.gameObject.AddComponent<BoxCollider2D>();
        }, m_StagePage);
        // The local x is 1400·page + 200·slot − 400. Page 0 therefore spans −400 to 400, and page
        // 1 slot 3 lands at 1400 + 600 − 400 = 1600. This 1400 page spacing matches the strip
        // steps of −1400 asserted in the swipe test.
        t_Stage.transform.localPosition = new Vector3(1400 * _page + 200 * _slot - 400, 0, 0);
        return t_Stage.transform;
    }

    static T Hidden<T>(string _name, System.Action<T> _fill = null) where T : Component
    {
        // The component is created and filled while active, then its object is deactivated. Popups
        // and controllers start in the hidden state that the code under test toggles.
        T t_Component = TestHelpers.Make<T>(_name, _fill);
        t_Component.gameObject.SetActive(false);
        return t_Component;
    }

    static GameObject HiddenObject(string _name)
    {
        GameObject t_Object = new GameObject(_name);
        t_Object.SetActive(false);
        return t_Object;
    }

    static void Swipe(float _fromX, float _toX)
    {
        // A swipe is a press, one 0.02-second frame, a release at the other x at the same height,
        // and then 0.4 seconds for the strip to settle before anything is asserted.
        Input.PressMouse(_fromX, 360);
        TestHelpers.Run(0.02f);
        Input.ReleaseMouse(_toX, 360);
        TestHelpers.Run(0.4f);
    }

    Color Tint(int _page, int _slot) { return m_Pages[_page][_slot].GetComponent<UI2DSprite>().color; }

    [Fact]
    public void Opening_a_chapter_draws_open_stages_white_and_locked_ones_grey()
    {
        TestHelpers.Reset();
        Build();
        m_Chapters.Select_Chapter_2();

        // Select_Chapter_2 records chapter 2 in the shared state and reports a stage index of 1,
        // where the Escape test later reads −1.
        Assert.Equal(2, Common.Shared.m_SelectChapter);
        Assert.Equal(1, m_Chapters.Get_StageIndex());
        Assert.True(m_Stages.gameObject.activeSelf && m_Back.activeSelf);
        Assert.False(m_ChapterView.activeSelf);
        // Stage 15 opens chapter 2 on a fresh install; stage 16 waits for it to be cleared.
        Assert.Equal(Color.white, Tint(0, 0));
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), Tint(0, 1));
        // The "_Idle" trigger is checked on the last slot of the last page (page 2 holds four
        // stages, so its final slot is 3).
        Assert.Contains("_Idle", m_Pages[2][3].GetComponent<Animator>().Triggers);
    }

    [Fact]
    public void A_first_launch_loads_each_chapters_first_stage_open_and_the_listed_boxes()
    {
        TestHelpers.Reset();
        Build();
        List<st_StageData> t_List = Common.Shared.m_StageDataList;
        // The list holds 20 entries, and indices 0 and 10 are the two first stages that the test's
        // name calls open on a first launch.
        Assert.True(t_List[0].m_IsOpen && t_List[10].m_IsOpen);
        Assert.False(t_List[1].m_IsOpen);
        Assert.True(t_List[4].m_IsBox && t_List[16].m_IsBox);
        Assert.False(t_List[3].m_IsBox);

        // Back on the stage select once stage 2 is unlocked: the list is read again, not added to.
        DataManager.Shard.Save_Data("Chapter_1_UnlockStage_2", bool.TrueString);
        SceneManager.LoadScene("Scene_StageSelect");
        TestHelpers.Run(0.02f);
        Build();
        // t_List is the reference taken before the reload. A count of 20 with index 1 now open
        // shows that the same list was updated in place.
        Assert.Equal(20, t_List.Count);
        Assert.True(t_List[1].m_IsOpen);
    }

    [Fact]
    public void A_swipe_moves_the_strip_a_page_and_stops_at_the_ends()
    {
        TestHelpers.Reset();
        Build();
        m_Chapters.Select_Chapter_1();

        // These two 100-pixel drags at page 0 leave the strip at zero.
        Swipe(400, 500);
        Swipe(500, 400);
        Assert.Equal(Vector3.zero, m_StagePage.localPosition);
        // A 400-pixel drag to the left moves the strip one page, −1400, to page 1.
        Swipe(900, 500);
        Assert.Equal(new Vector3(-1400, 0, 0), m_StagePage.localPosition);
        // Two more left swipes still end at −2800, so the third page is the last stop.
        Swipe(900, 500);
        Swipe(900, 500);
        Assert.Equal(new Vector3(-2800, 0, 0), m_StagePage.localPosition);
        // Three right swipes from page 2 stop at zero, so the extra swipe is absorbed at the first
        // page.
        Swipe(500, 900);
        Swipe(500, 900);
        Swipe(500, 900);
        Assert.Equal(Vector3.zero, m_StagePage.localPosition);
    }

    [Fact]
    public void Choosing_an_open_stage_centres_it_sets_the_stage_and_loads_the_game()
    {
        TestHelpers.Reset();
        // Stage 23 is saved as open before Build, so the first frame reads it.
        DataManager.Shard.Save_Data("Stage_23_Open", bool.TrueString);
        Build();
        m_Chapters.Select_Chapter_2();
        // Moves to the second page of chapter 2.
        Swipe(900, 500);

        // Slot 3 of page 1 is not open, so choosing it starts no popup animation and leaves its
        // collider enabled.
        m_Stages.Select_Select_3();
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.True(m_Pages[1][2].GetComponent<Collider2D>().enabled);

        // Slot 4 of page 1 in chapter 2 is stage 15 + 5 (page 0) + 3 = 23. After 0.6 seconds that
        // stage sits at local zero and the other stages have received "_Hide".
        m_Stages.Select_Select_4();
        TestHelpers.Run(0.6f);
        Assert.Equal(Vector3.zero, m_Pages[1][3].localPosition);
        Assert.Contains("_Hide", m_Pages[1][0].GetComponent<Animator>().Triggers);
        // After 2.5 more seconds the chosen stage is stored and exactly one load of the in-game
        // scene has been requested.
        TestHelpers.Run(2.5f);
        Assert.Equal(23, Common.Shared.m_SelectStage);
        Assert.Equal(new[] { "Scene_InGame" }, SceneManager.Requested);
    }

    [Fact]
    public void Back_closes_the_stage_page_then_offers_the_exit_whose_Yes_quits()
    {
        TestHelpers.Reset();
        Build();
        m_Chapters.Select_Chapter_1();

        // Escape on an open stage page resets the stage index to −1, shows the chapter view again
        // and plays "_Back" on the stages.
        Input.PressKey(KeyCode.Escape);
        TestHelpers.Run(0.02f);
        Assert.Equal(-1, m_Chapters.Get_StageIndex());
        Assert.True(m_ChapterView.activeSelf);
        Assert.False(m_Stages.gameObject.activeSelf || m_Back.activeSelf);
        Assert.Contains("_Back", m_Pages[0][0].GetComponent<Animator>().Triggers);

        // With no stage page open, Back_Scene opens the exit popup with the exit text from
        // XmlManager, and Set_Yes quits once.
        m_Manager.Back_Scene();
        TestHelpers.Run(0.02f);
        Assert.True(m_Popup_Exit.gameObject.activeSelf);
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eExit_Text), TestHelpers.Get<UILabel>(m_Popup_Exit, "m_Text").text);
        m_Popup_Exit.Set_Yes();
        Assert.Equal(1, Application.QuitCount);
    }

    [Fact]
    public void Free_coins_play_a_video_online_and_report_the_network_offline()
    {
        TestHelpers.Reset();
        Build();
        // No coins are given when the video starts. The reward of 3 arrives only after the full
        // VideoLength has passed, and the reward popup then shows.
        m_Manager.Set_Select_Free();
        Assert.Equal(0, UserData.coin);
        TestHelpers.Run(AdNetwork.VideoLength + 0.1f);
        Assert.Equal(3, UserData.coin);
        Assert.True(m_VideoReward.gameObject.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);

        // With reachability set to NotReachable, a second request leaves the coins at 3 and opens
        // the text popup with the network-failed text.
        Application.internetReachability = NetworkReachability.NotReachable;
        m_Manager.Set_Select_Free();
        TestHelpers.Run(AdNetwork.VideoLength + 0.1f);
        Assert.Equal(3, UserData.coin);
        Assert.True(m_Popup_Text.gameObject.activeSelf);
        Assert.Equal(XmlManager.GetInstance().LoadAskPopupDataByIndex((int)eTextData.eText_Network_Failed_Text), TestHelpers.Get<UILabel>(m_Popup_Text, "m_NormalText").text);
    }

    [Fact]
    public void The_stage_map_shows_secrets_locks_clears_the_box_and_the_last_played_stage()
    {
        TestHelpers.Reset();
        // The chapter is set before Build because every saved key below belongs to chapter 1.
        Common.Shared.m_SelectChapter = 1;
        foreach (string[] t_Pref in new[] {
            new[] { "Chapter_1_Stage_3_GetSecretItem", "True" }, new[] { "Chapter_1_UnlockStage_2", "False" },
            new[] { "Chapter_1_StageClearAni_1", "True" }, new[] { "Chapter_1_StageClearAni_5", "False" },
            new[] { "Get_BoxCount", "0" }, new[] { "Chapter_1_LastPlayIndex", "2" } })
        {
            DataManager.Shard.Save_Data(t_Pref[0], t_Pref[1]);
        }
        Build();
        List<GameObject> t_Secrets = Enumerable.Range(0, 4).Select(i => HiddenObject("Secret_" + i)).ToList();
        List<Collider2D> t_Colliders = Enumerable.Range(0, 10).Select(i => (Collider2D)TestHelpers.Make<BoxCollider2D>("Stage_" + i)).ToList();
        // Collider i sits at x = 100·i, so the marker's x identifies a collider: 100 is index 1
        // and 300 is index 3.
        t_Colliders.ForEach(c => c.transform.localPosition = new Vector3(100 * t_Colliders.IndexOf(c), 0, 0));
        List<SkeletonAnimation> t_Clears = Enumerable.Range(0, 10).Select(i => Hidden<SkeletonAnimation>("Clear_" + i)).ToList();
        List<SkeletonAnimation> t_Locks = Enumerable.Range(0, 10).Select(i => Hidden<SkeletonAnimation>("Lock_" + i)).ToList();
        SkeletonAnimation t_Box = Hidden<SkeletonAnimation>("Box");
        GameObject t_Marker = new GameObject("Select");
        Select_StageList t_Map = TestHelpers.Make<Select_StageList>("Select_StageList", m => m.Set("m_SecretItemList", t_Secrets)
            .Set("m_Spine_Select", t_Marker).Set("m_Chapter_Detail_Controller", m_Chapters).Set("m_Spine_Box", t_Box)
            .Set("m_Stage_ColliderList", t_Colliders).Set("m_Spine_StageClearList", t_Clears).Set("m_Spine_StageLockList", t_Locks));
        TestHelpers.Run(0.02f);

        // With only the stage 3 secret saved, the second of the four secret objects is the one
        // shown.
        Assert.Equal(new[] { false, true, false, false }, t_Secrets.Select(s => s.activeSelf));
        Assert.False(t_Locks[0].gameObject.activeSelf);
        // The lock entries for stages 2 and 3 show different animations. The unlock flag for stage
        // 2, saved as False, reads True once the map has loaded.
        Assert.Equal("lock_2", t_Locks[1].AnimationName);
        Assert.Equal("lock_1", t_Locks[2].AnimationName);
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_1_UnlockStage_2"));
        // A clear flag saved as True gives entry 0 "clear_2", and a flag saved as False gives
        // entry 4 "clear_1".
        Assert.Equal("clear_2", t_Clears[0].AnimationName);
        Assert.Equal("clear_1", t_Clears[4].AnimationName);
        Assert.Equal("box_5", t_Box.AnimationName);
        // A last-played index of "2" places the marker on the collider at x 100.
        Assert.Equal(new Vector3(100, 0, 0), t_Marker.transform.localPosition);

        // The first call keeps the selected stage at the last-played 2 while the box is being
        // paid.
        t_Map.Select_Stage_4();
        Assert.Equal(2, Common.Shared.m_SelectStage);
        TestHelpers.Run(8f);
        // The fourth box of a round (count 0) pays 100 coins and starts the count again at 3.
        Assert.Equal(100, UserData.coin);
        Assert.Equal("3", DataManager.Shard.Load_Data("Get_BoxCount"));
        Assert.False(t_Box.gameObject.activeSelf);
        // The second call selects stage 4 and moves the marker to the collider at x 300.
        t_Map.Select_Stage_4();
        Assert.Equal(4, Common.Shared.m_SelectStage);
        Assert.Equal(new Vector3(300, 0, 0), t_Marker.transform.localPosition);
    }
}
