using System;
using System.Collections.Generic;
using COMMON;
using UnityEngine;
using Xunit;

public class Stages01to14Tests
{
    #region Scene pieces
    private static void Begin(int _stage)
    {
        TestHelpers.Reset();
        InGameManager.CurStage = _stage;
    }

    private static GameObject Go(string _name, bool _active = true)
    {
        GameObject t_Go = new GameObject(_name);
        t_Go.SetActive(_active);
        return t_Go;
    }

    private static List<GameObject> Gos(int _count, bool _active = false)
    {
        List<GameObject> t_List = new List<GameObject>();
        for (int i = 0; i < _count; i++) t_List.Add(Go("Obj_" + i, _active));
        return t_List;
    }

    private static List<UI2DSprite> Sprites(int _count)
    {
        List<UI2DSprite> t_List = new List<UI2DSprite>();
        for (int i = 0; i < _count; i++) t_List.Add(TestHelpers.Make<UI2DSprite>("Sprite_" + i));
        return t_List;
    }

    private static List<Sprite> Images(int _count)
    {
        List<Sprite> t_List = new List<Sprite>();
        for (int i = 0; i < _count; i++) t_List.Add(new Sprite { name = "num_" + i });
        return t_List;
    }

    private static AnimationCurve Curve() { return AnimationCurve.Linear(0, 0, 1, 1); }

    /// <summary>A popup as the scene holds it: hidden until its opener shows it.</summary>
    private static T Popup<T>(Action<T> _fill) where T : UI_Popup_Base
    {
        T t_Popup = TestHelpers.Make<T>(typeof(T).Name, _fill);
        t_Popup.gameObject.SetActive(false);
        return t_Popup;
    }

    /// <summary>The world object that opens the popup, with its affected objects in order.</summary>
    private static Obj_Popup Opener(string _name, UI_Popup_Base _popup, params GameObject[] _affected)
    {
        Obj_Popup t_Opener = TestHelpers.Make<Obj_Popup>(_name, c => c
            .Set("m_UI_Popup_Base", _popup)
            .Set("affectedObjs", new List<GameObject>(_affected)));
        t_Opener.gameObject.AddComponent<BoxCollider2D>();
        return t_Opener;
    }

    /// <summary>A door with its closed sprite and child 0, the open-door visual.</summary>
    private static Obj_Door Door(string _name, int _direction, bool _puzzleLock, params GameObject[] _affected)
    {
        Obj_Door t_Door = TestHelpers.Make<Obj_Door>(_name, c => c
            .Set("direction", Enum.ToObject(c.GetType().GetField("direction", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).FieldType, _direction))
            .Set("m_isPuzzleLock", _puzzleLock).Set("affectedObjs", new List<GameObject>(_affected)));
        t_Door.gameObject.AddComponent<SpriteRenderer>();
        t_Door.gameObject.AddComponent<BoxCollider2D>();
        Go("Open", false).transform.SetParent(t_Door.transform, false);
        return t_Door;
    }

    private static bool DoorShownOpen(Obj_Door _door) { return _door.transform.GetChild(0).gameObject.activeSelf; }

    /// <summary>A tap on the opener sends Find, which shows its popup; a frame later the popup has started.</summary>
    private static void Open(Obj_Popup _opener)
    {
        _opener.Find();
        TestHelpers.Run(0.05f);
    }
    #endregion

    #region Stage 2
    [Fact]
    public void Stage2_LockOpensOnUseAndUnlocksTheDoor()
    {
        Begin(2);
        GameObject t_Bar = Go("door_bar");
        Obj_Door t_Door = Door("Door_Clear", 2, true, t_Bar);
        S2_Popup_1 t_Popup = Popup<S2_Popup_1>(c => c.Set("m_Lock_0", Go("Lock_0")).Set("m_Lock_1", Go("Lock_1", false)));
        GameObject t_Closed = Go("lock_closed"), t_Opened = Go("lock_open", false);
        Open(Opener("Popup_lock", t_Popup, t_Closed, t_Opened, t_Door.gameObject));

        t_Popup.Use_Lock();
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        t_Door.Find();
        Assert.False(t_Bar.activeSelf);
        Assert.True(DoorShownOpen(t_Door));
    }
    #endregion

    #region Stage 6
    [Fact]
    public void Stage6_KeysOneTwoThreeFiveInAnyOrderOpenTheLock()
    {
        Begin(6);
        S6_Popup_1 t_Popup = Popup<S6_Popup_1>(c => c.Set("m_ButtonOnList", Gos(12))
            .Set("m_ScreenError", TestHelpers.Make<UI2DSprite>("Error")).Set("m_ScreenOpen", Go("Open", false))
            .Set("m_AnimationCurve", Curve()));
        GameObject t_Closed = Go("lock"), t_Opened = Go("lock_open", false);
        Obj_Popup t_Opener = Opener("Popup_Lock", t_Popup, t_Closed, t_Opened);
        Open(t_Opener);

        // A wrong set clears the entry after the error fade.
        t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_4();
        Assert.True(t_Closed.activeSelf);
        TestHelpers.Run(1f);
        Assert.False(TestHelpers.Get<List<GameObject>>(t_Popup, "m_ButtonOnList")[0].activeSelf);

        t_Popup.Touch_NumPad_5(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_2();
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    #endregion

    #region Stage 8
    [Fact]
    public void Stage8_ToggledEShapeOpensTheSafeAndTheDoor()
    {
        Begin(8);
        Obj_Door t_Door = Door("Door_Room2", 1, true);
        S8_Popup_1 t_Popup = Popup<S8_Popup_1>(c => c.Set("m_ButtonOnList", Gos(15))
            .Set("m_ScreenError", TestHelpers.Make<UI2DSprite>("Error")).Set("m_ScreenOpen", Go("Open", false)));
        GameObject t_Closed = Go("safe"), t_Opened = Go("safe_open", false);
        Open(Opener("Popup_Lock", t_Popup, t_Closed, t_Opened, t_Door.gameObject));

        t_Popup.Touch_NumPad_2_2();
        t_Popup.Touch_NumPad_2_2();
        foreach (string t_Cell in new[] { "1_1", "1_2", "1_3", "2_1", "3_1", "3_2", "3_3", "4_1", "5_1", "5_2" })
            t_Popup.SendMessage("Touch_NumPad_" + t_Cell);
        Assert.True(t_Closed.activeSelf);
        t_Popup.Touch_NumPad_5_3();
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(TestHelpers.Get<bool>(t_Door, "m_isOpen"));
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    #endregion

    #region Stage 10
    [Fact]
    public void Stage10_DialsSevenTwoThreeNineUnlockTheDoor()
    {
        Begin(10);
        GameObject t_DoorShut = Go("door_shut"), t_DoorLit = Go("door_lit", false);
        Obj_Door t_Door = Door("Door_Clear", 2, true, t_DoorShut, t_DoorLit);
        S10_Popup_2 t_Popup = Popup<S10_Popup_2>(c => c.Set("m_ScreenOpen", Go("Open", false))
            .Set("m_NumList", Sprites(4)).Set("m_NumSpriteList", Images(12)));
        GameObject t_Shown = Go("puzzle_open", false);
        Open(Opener("Popup_Puzzle", t_Popup, t_Shown, t_Door.gameObject));

        int[] t_Turns = { 7, 2, 3, 9 };
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < t_Turns[i]; j++) t_Popup.SendMessage("Touch_NumPad_" + (i + 1));
        Assert.Equal("num_9", TestHelpers.Get<List<UI2DSprite>>(t_Popup, "m_NumList")[3].sprite2D.name);
        Assert.True(t_Shown.activeSelf);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(TestHelpers.Get<bool>(t_Door, "m_isOpen"));
        Assert.True(t_DoorLit.activeSelf && !t_DoorShut.activeSelf);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    #endregion

    #region Stage 11
    [Fact]
    public void Stage11_WheelsTwoOneSevenFourFiveThreeMakeTheKeyTappable()
    {
        Begin(11);
        S11_Popup_1 t_Popup = Popup<S11_Popup_1>(c =>
        {
            c.Set("m_ScreenOpen", Go("Screen")).Set("m_NumSpriteList", Images(10));
            for (int i = 1; i <= 6; i++) c.Set("m_NumList_" + i, Sprites(4));
        });
        GameObject t_Cover = Go("cover");
        BoxCollider2D t_Key = TestHelpers.Make<BoxCollider2D>("key", c => c.enabled = false);
        Open(Opener("Popup_Puzzle", t_Popup, t_Cover, t_Key.gameObject));

        int[] t_Turns = { 2, 1, 7, 4, 5, 3 };
        for (int i = 0; i < 6; i++)
            for (int j = 0; j < t_Turns[i]; j++) t_Popup.SendMessage("Touch_NumPad_" + (i + 1));
        Assert.Equal("num_3", TestHelpers.Get<List<UI2DSprite>>(t_Popup, "m_NumList_6")[1].sprite2D.name);
        // The result is reported as the popup closes.
        Assert.False(t_Key.enabled);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Cover.activeSelf);
        Assert.True(t_Key.enabled);
    }
    #endregion

    #region Stage 12
    [Fact]
    public void Stage12_KeypadSevenTwoThreeNineOpensTheDoor()
    {
        Begin(12);
        Obj_Door t_Door = Door("Door_Clear", 2, true);
        S12_Popup_1 t_Popup = Popup<S12_Popup_1>(c => c.Set("m_NumList", Sprites(4)).Set("m_NumImageList", Images(9))
            .Set("m_ScreenNum", Go("Num")).Set("m_ScreenError", Go("Error", false)).Set("m_ScreenOpen", Go("Open", false))
            .Set("m_ScreenErrorList", Sprites(1)).Set("m_ScreenOpenList", Sprites(1)).Set("m_AnimationCurve", Curve()));
        Open(Opener("Popup_NumLock", t_Popup, t_Door.gameObject));

        t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_8();
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);
        TestHelpers.Run(2f);
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);

        t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_9();
        Assert.True(t_Door.Get_IsPuzzle_UnLock());
        TestHelpers.Run(2.5f);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(DoorShownOpen(t_Door));
        TestHelpers.Run(0.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    #endregion

    #region Stage 13
    [Fact]
    public void Stage13_DialsFiveFourTwoThreeOpenTheSafe()
    {
        Begin(13);
        S13_Popup_4 t_Popup = Popup<S13_Popup_4>(c => c.Set("m_ScreenClose", Go("Close")).Set("m_ScreenOpen", Go("Open", false))
            .Set("m_NumList", Sprites(4)).Set("m_NumSpriteList", Images(10)));
        GameObject t_Closed = Go("safe"), t_Opened = Go("safe_open", false);
        Obj_Popup t_Opener = Opener("Popup_safe", t_Popup, t_Closed, t_Opened);
        Open(t_Opener);

        int[] t_Turns = { 5, 4, 2, 3 };
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < t_Turns[i]; j++) t_Popup.SendMessage("Touch_NumPad_" + (i + 1));
        TestHelpers.Run(1.5f);
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    #endregion

    #region Stage 14
    [Fact]
    public void Stage14_KeypadOneSevenTwoFourOpensTheSafe()
    {
        Begin(14);
        S14_Popup_1 t_Popup = Popup<S14_Popup_1>(c => c.Set("m_NumList", Sprites(4)).Set("m_NumImageList", Images(9))
            .Set("m_ScreenNum", Go("Num")).Set("m_ScreenError", Go("Error", false)).Set("m_ScreenOpen", Go("Open", false))
            .Set("m_ScreenErrorList", Sprites(1)).Set("m_ScreenOpenList", Sprites(1)).Set("m_AnimationCurve", Curve()));
        GameObject t_Closed = Go("safe"), t_Opened = Go("safe_open", false);
        Open(Opener("Popup_safe", t_Popup, t_Closed, t_Opened));

        t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_4(); t_Popup.Touch_NumPad_2();
        TestHelpers.Run(2f);
        Assert.True(t_Closed.activeSelf);
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);

        t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_4();
        TestHelpers.Run(2.5f);
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void Stage14_TwentyFourButtonsInOrderTurnTheSwitchOn()
    {
        Begin(14);
        S14_Popup_4 t_Popup = Popup<S14_Popup_4>(c => c.Set("m_ScreenError", TestHelpers.Make<UI2DSprite>("Error"))
            .Set("m_ScreenOpen", Go("Open", false)).Set("m_NumList", Gos(24)).Set("m_AnimationCurve", Curve()));
        GameObject t_Off = Go("switch_off"), t_Lamp = Go("lamp", false), t_Light = Go("light", false);
        BoxCollider2D t_Switch = TestHelpers.Make<BoxCollider2D>("switch", c => c.enabled = false);
        Open(Opener("Popup_Switch2", t_Popup, t_Off, t_Switch.gameObject, t_Lamp, t_Light));

        // Out of order: the error fade clears every button.
        t_Popup.Touch_NumPad_2();
        for (int i = 1; i <= 24; i++) t_Popup.SendMessage("Touch_NumPad_" + i);
        TestHelpers.Run(2f);
        Assert.All(TestHelpers.Get<List<GameObject>>(t_Popup, "m_NumList"), b => Assert.False(b.activeSelf));

        for (int i = 1; i <= 24; i++) t_Popup.SendMessage("Touch_NumPad_" + i);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Off.activeSelf);
        Assert.True(t_Switch.enabled);
        Assert.True(t_Lamp.activeSelf && t_Light.activeSelf);
    }
    #endregion
}
