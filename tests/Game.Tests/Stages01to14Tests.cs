/*
 * Plays the puzzles and item uses of stages 1 to 14 in a hand-built in-game scene and asserts what
 * each step shows or hides. Each test resets shared state, has InGameScene build the scene for one
 * stage, places the stage's world objects and popups with private fields set by name, then acts
 * through taps, held items and popup button methods. Results are read from active flags, sprites,
 * colliders, animation names and triggers, and from the inventory through Has. The order in which
 * affected objects are passed to Opener and Door matters, because the asserts check them by
 * position. Has, ShownOpen and Images are called unqualified through the static import of
 * InGameScene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static InGameScene;

public class Stages01to14Tests
{
    #region Scene pieces
    private static void Begin(int _stage, params string[] _items)
    {
        // Reset comes first so that saved data and inventory from earlier tests are cleared before
        // the stage is built.
        TestHelpers.Reset();
        // Naming items here does not put them in the inventory. The magnet test asserts Has is
        // false for a listed key until it is picked up, and other tests still call GiveItem or
        // Hold.
        InGameScene.Build(_stage, _items);
    }

    /// <summary>Gives the item and takes it in hand from the inventory, as the player does.</summary>
    private static void Hold(string _item)
    {
        // UseItem takes the item from the inventory, so it must be given first.
        InGameScene.GiveItem(_item);
        InGameScene.UseItem(_item);
    }


    private static GameObject Go(string _name, bool _active = true)
    {
        GameObject t_Go = new GameObject(_name);
        t_Go.SetActive(_active);
        return t_Go;
    }

    private static List<GameObject> Gos(int _count, bool _active = false)
    {
        // Objects are named Obj_0 and upward and start inactive unless _active is true.
        return Enumerable.Range(0, _count).Select(i => Go("Obj_" + i, _active)).ToList();
    }

    private static List<UI2DSprite> Sprites(int _count)
    {
        return Enumerable.Range(0, _count).Select(i => TestHelpers.Make<UI2DSprite>("Sprite_" + i)).ToList();
    }

    /// <summary>
    /// A linear 0-to-1 curve, supplied to the popups' m_AnimationCurve fields.
    /// </summary>
    private static AnimationCurve Curve() { return AnimationCurve.Linear(0, 0, 1, 1); }

    /// <summary>A popup as the scene holds it: under the UI root, hidden until its opener shows it.</summary>
    private static T Popup<T>(Action<T> _fill) where T : UI_Popup_Base
    {
        // The popup is named after its type and parented to the scene's UI root.
        T t_Popup = TestHelpers.Make<T>(typeof(T).Name, _fill, InGameScene.UIRoot);
        t_Popup.gameObject.SetActive(false);
        return t_Popup;
    }

    /// <summary>The world object that opens the popup, with its affected objects in order.</summary>
    private static Obj_Popup Opener(string _name, UI_Popup_Base _popup, params GameObject[] _affected) { return Opener(_name, _popup, 4, _affected); }

    /// <summary>
    /// The opener is placed at (_x, 1), and the short form uses x 4. Tests that place two openers,
    /// such as the stage 3 rails and the stage 5 wall, give them different x positions.
    /// </summary>
    private static Obj_Popup Opener(string _name, UI_Popup_Base _popup, float _x, params GameObject[] _affected)
    {
        return InGameScene.Place<Obj_Popup>(_name, _x, 1, c => c.Set("m_UI_Popup_Base", _popup).Set("affectedObjs", _affected.ToList()));
    }

    /// <summary>A tap on the opener shows its popup.</summary>
    private static void Open(Obj_Popup _opener)
    {
        // The popup is asserted active right after the tap, with no frame run in between.
        InGameScene.Tap(_opener.gameObject);
        Assert.True(_opener.m_UI_Popup_Base.gameObject.activeSelf);
    }

    private static Obj_Door Door(string _name, int _direction, bool _puzzleLock, params GameObject[] _affected)
    {
        // The door is placed at x −4, y 1. A puzzle lock keeps it shut on plain taps, as the stage
        // 2 test shows before the lock is used.
        return InGameScene.Door(_name, _direction, -4, 1, 1, d => d.Set("m_isPuzzleLock", _puzzleLock).Set("affectedObjs", _affected.ToList()));
    }


    /// <summary>The game-over screen as the scene holds it.</summary>
    private static GameObject GameOverScreen()
    {
        // The screen object starts hidden and is returned so that the stage 7 and stage 14 tests
        // can assert it becomes active after a wrong answer.
        GameObject t_Screen = Go("GameOverObj", false);
        TestHelpers.Make<InGame_GameOver>("InGame_GameOver", g => g.Set("m_GameOverObj", t_Screen)
            .Set("m_BlackBG", TestHelpers.Make<UI2DSprite>("BlackBG")).Set("m_GameOverBG", TestHelpers.Make<UI2DSprite>("GameOverBG"))
            .Set("m_GameOverTitle", TestHelpers.Make<UI2DSprite>("Title")).Set("m_TitleSpriteList", Images(2)).Set("m_Popup_Clear", InGameScene.Clear), InGameScene.UIRoot);
        return t_Screen;
    }

    /// <summary>Takes the item in hand and taps the object with it.</summary>
    private static void TapWith(Component _obj, string _item)
    {
        Hold(_item);
        InGameScene.Tap(_obj.gameObject);
    }
    #endregion

    #region Stage 1
    [Fact]
    public void Stage1_HammerBreaksTheBoxAndEachPendantFitsItsOwnPlace()
    {
        // Stage 1 opens with its tutorial, read through to its end.
        TestHelpers.Reset();
        // Stage 1 is built directly, without Begin, and the tutorial is read before any object is
        // placed.
        InGameScene.Build(1, "item_s1_hammer", "s1_pendant1", "s1_pendant2", "s1_pendant3");
        InGameScene.ReadTutorial();
        Assert.False(TestHelpers.Get<SkeletonAnimation>(InGameScene.Tutorial, "m_TutoPopup").gameObject.activeSelf);

        // With b_activeChild set, the hidden child object is shown only when the hammer is used. A
        // plain tap leaves it hidden.
        Obj_ActiveChild t_Box = InGameScene.Place<Obj_ActiveChild>("tuto_s1_box_1", -6, 3, c => c.Set("b_activeChild", true));
        GameObject t_Broken = Go("broken", false);
        t_Broken.transform.SetParent(t_Box.transform, false);
        InGameScene.Tap(t_Box.gameObject);
        Assert.False(t_Broken.activeSelf);
        TapWith(t_Box, "item_s1_hammer");
        Assert.True(t_Broken.activeSelf);

        Sprite t_Placed = Resources.Load<Sprite>("pendant_on");
        // The three pendant places sit at x −2, 0 and 2, that is 2i − 4 for i = 1 to 3.
        Obj_Normal[] t_Places = Enumerable.Range(1, 3).Select(i => InGameScene.Place<Obj_Normal>("pendant" + i, 2 * i - 4, -2, c => c.Set("m_ObjSpriteOn", t_Placed))).ToArray();
        InGameScene.GiveItem("s1_pendant1");
        // Pendant 2 held over the first place changes nothing. The sprite stays null.
        TapWith(t_Places[0], "s1_pendant2");
        Assert.Null(t_Places[0].GetComponent<SpriteRenderer>().sprite);
        InGameScene.GiveItem("s1_pendant3");
        // Before this loop all three pendants are in the inventory: 1 and 3 were given, and 2
        // remained after the wrong try. Each one takes its own place's sprite and leaves the
        // inventory.
        for (int i = 0; i < 3; i++)
        {
            InGameScene.UseItem("s1_pendant" + (i + 1));
            InGameScene.Tap(t_Places[i].gameObject);
            Assert.Same(t_Placed, t_Places[i].GetComponent<SpriteRenderer>().sprite);
            Assert.False(Has("s1_pendant" + (i + 1)));
        }

        // A door with no puzzle lock and no affected objects opens on the first tap.
        Obj_Door t_Door = Door("Door_Clear", 2, false);
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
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
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(ShownOpen(t_Door));
        // The opener's affected objects are the closed lock, the open lock and the door, in that
        // order.
        Open(Opener("Popup_lock", t_Popup, t_Closed, t_Opened, t_Door.gameObject));

        t_Popup.Use_Lock();
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
        // The popup closes itself after the lock is used. A tap on the door then hides its bar and
        // opens it.
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(t_Bar.activeSelf);
        Assert.True(ShownOpen(t_Door));
    }
    #endregion

    #region Stage 3
    [Fact]
    public void Stage3_CleanerKeyAndHammerOpenTheCarAndTheCase()
    {
        Begin(3, "s3_oilclean", "s3_carkey", "item_hammer");
        Sprite t_Clean = Resources.Load<Sprite>("car_clean");
        Obj_Normal t_Rust = InGameScene.Place<Obj_Normal>("car_rust", -6, 3, c => c.Set("m_ObjSpriteOn", t_Clean));
        // The wrong item leaves the rust sprite unset. The cleaner sets the clean sprite and is
        // used up.
        TapWith(t_Rust, "s3_carkey");
        Assert.Null(t_Rust.GetComponent<SpriteRenderer>().sprite);
        TapWith(t_Rust, "s3_oilclean");
        Assert.Same(t_Clean, t_Rust.GetComponent<SpriteRenderer>().sprite);
        Assert.False(Has("s3_oilclean"));

        List<GameObject> t_Car = Gos(4);
        t_Car[2].SetActive(true);
        Obj_Normal t_CarDoor = InGameScene.Place<Obj_Normal>("car_door_1", -2, 3, c => c.Set("affectedObjs", t_Car));
        // The car key is still in the inventory from the first try on the rust.
        InGameScene.UseItem("s3_carkey");
        InGameScene.Tap(t_CarDoor.gameObject);
        // The first tap on the car door shows objects 0 and 1 and hides 2. Object 3 appears only
        // on the second tap.
        Assert.True(t_Car[0].activeSelf && t_Car[1].activeSelf && !t_Car[2].activeSelf && !t_Car[3].activeSelf);
        InGameScene.Tap(t_CarDoor.gameObject);
        Assert.True(t_Car[3].activeSelf);

        Obj_ActiveChild t_Case = InGameScene.Place<Obj_ActiveChild>("case_1", 2, 3, c => c.Set("b_activeChild", true));
        GameObject t_Broken = Go("broken", false);
        t_Broken.transform.SetParent(t_Case.transform, false);
        TapWith(t_Case, "item_hammer");
        Assert.True(t_Broken.activeSelf);
    }

    [Fact]
    public void Stage3_CarKeyOpensTheKeyHoleAndKeySevenTheDoor()
    {
        Begin(3, "s3_carkey", "item_key7");
        GameObject t_Lid = Go("lid_open", false), t_Inside = Go("inside", false);
        Obj_Normal t_KeyHole = InGameScene.Place<Obj_Normal>("CarkeyOpen", 2, 3, c => c.Set("affectedObjs", new List<GameObject> { t_Lid, t_Inside }));
        // A plain tap leaves the key hole in place. With the car key, the hole hides itself and
        // shows the lid and what is inside.
        InGameScene.Tap(t_KeyHole.gameObject);
        Assert.True(t_KeyHole.gameObject.activeSelf);
        TapWith(t_KeyHole, "s3_carkey");
        Assert.False(t_KeyHole.gameObject.activeSelf);
        Assert.True(t_Lid.activeSelf && t_Inside.activeSelf);

        GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
        Obj_Door t_Door = Door("Door_Clear", 2, false, t_Shut, t_Unlocked);
        // With affected objects, a tap without a key keeps the door shut. Key 7 swaps the shut and
        // unlocked objects and is used up, and only the next tap opens the door.
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(t_Shut.activeSelf);
        TapWith(t_Door, "item_key7");
        Assert.True(t_Unlocked.activeSelf && !t_Shut.activeSelf);
        Assert.False(Has("item_key7"));
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
    }

    [Fact]
    public void Stage3_BothRailsPlayTheirGimmickOnTheirOwnPopup()
    {
        Begin(3);
        // Each rail has its own popup. "Show" and "Gimic_0" are asserted on that popup alone, and
        // the popup is closed before the next rail is opened.
        foreach (string t_Name in new[] { "Spine_Rail", "Spine_Rail_2" })
        {
            UI_Popup_Base t_Popup = Popup<UI_Popup_Base>(c => c.gameObject.AddComponent<Animator>());
            Obj_Popup t_Rail = Opener(t_Name, t_Popup, t_Name == "Spine_Rail" ? -4 : 4);
            Open(t_Rail);
            // The scene's event calls the rail's Set_Gimic.
            t_Rail.SendMessage("Set_Gimic");
            Assert.Equal(new[] { "Show", "Gimic_0" }, t_Popup.GetComponent<Animator>().Triggers);
            InGameScene.Manager.Popup_Close();
            TestHelpers.Run(0.5f);
        }
    }
    #endregion

    #region Stage 4
    [Fact]
    public void Stage4_DrawerHoldsTheRemoteThatTurnsTheLedOnAndKeyThreeOpensTheDoor()
    {
        Begin(4, "item_s4_remote", "item_key3");
        // The remote is placed inactive and listed in the drawer's hidden items, so tapping the
        // drawer is what makes it available to pick up.
        Obj_Item t_Remote = InGameScene.Place<Obj_Item>("item_s4_remote", -6, -2, null, false);
        Obj_Normal_repeat t_Drawer = InGameScene.Place<Obj_Normal_repeat>("drawer_01", -6, 3, c => c.Set("hided_Obj_Items", new[] { t_Remote }));
        InGameScene.Tap(t_Drawer.gameObject);
        InGameScene.Tap(t_Remote.gameObject);
        Assert.True(Has("item_s4_remote"));
        // The 1.1-second run follows the pickup before the next object is tapped.
        TestHelpers.Run(1.1f);

        Obj_Normal t_Next = InGameScene.Place<Obj_Normal>("tuto_s4_led_open", 2, 3);
        // The next object's collider starts disabled. Only a tap on the LED with the remote in
        // hand enables it.
        t_Next.GetComponent<Collider2D>().enabled = false;
        Obj_ActiveChild t_Led = InGameScene.Place<Obj_ActiveChild>("tuto_s4_led_close", -2, 3, c => c.Set("affectedObjs", new List<GameObject> { t_Next.gameObject }));
        InGameScene.Tap(t_Led.gameObject);
        Assert.False(t_Next.GetComponent<Collider2D>().enabled);
        InGameScene.UseItem("item_s4_remote");
        InGameScene.Tap(t_Led.gameObject);
        Assert.True(t_Next.GetComponent<Collider2D>().enabled);

        GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
        Obj_Door t_Door = Door("Door_Clear", 2, false, t_Shut, t_Unlocked);
        // Key 3 unlocks and is used up, and the next tap opens the door.
        TapWith(t_Door, "item_key3");
        Assert.True(t_Unlocked.activeSelf && !Has("item_key3"));
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
    }
    #endregion

    #region Stage 5
    [Fact]
    public void Stage5_FloorButtonShowsTheKeyThatOpensTheDoor()
    {
        Begin(5, "item_key2");
        GameObject t_Mark = Go("safe_mark");
        t_Mark.AddComponent<SpriteRenderer>();
        GameObject t_Key2Shown = Go("key_place", false);
        Obj_Item t_Key = InGameScene.Place<Obj_Item>("item_key2", 2, 3, c => c.Set("affectedObjs", new List<GameObject> { t_Key2Shown }), false);
        // The floor button disables the mark's SpriteRenderer rather than deactivating the mark,
        // and it activates the hidden key.
        Obj_Normal t_Button = InGameScene.Place<Obj_Normal>("floor_button_1", -2, 3, c => c.Set("affectedObjs", new List<GameObject> { t_Mark, t_Key.gameObject }));
        InGameScene.Tap(t_Button.gameObject);
        Assert.False(t_Mark.GetComponent<SpriteRenderer>().enabled);
        Assert.True(t_Key.gameObject.activeSelf);
        // Picking up the key also shows the key place listed in the key's affected objects.
        InGameScene.Tap(t_Key.gameObject);
        Assert.True(Has("item_key2") && t_Key2Shown.activeSelf);
        TestHelpers.Run(1.1f);

        GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
        Obj_Door t_Door = Door("Door_Clear", 2, false, t_Shut, t_Unlocked);
        // Key 2 is taken in hand from the inventory. One tap unlocks the door and uses the key up.
        InGameScene.UseItem("item_key2");
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(t_Unlocked.activeSelf && !Has("item_key2"));
    }

    [Fact]
    public void Stage5_KnifeCutsTheCurtainAndTheRemoteFitsTheHole()
    {
        Begin(5, "s5_knife", "item_remote_2");
        GameObject t_Behind = Go("behind", false);
        Obj_Normal t_Curtain = InGameScene.Place<Obj_Normal>("curtain_1", -2, 3, c => c.Set("affectedObjs", new List<GameObject> { t_Behind }));
        // A plain tap leaves the area behind hidden, and only the knife reveals it.
        InGameScene.Tap(t_Curtain.gameObject);
        Assert.False(t_Behind.activeSelf);
        TapWith(t_Curtain, "s5_knife");
        Assert.True(t_Behind.activeSelf);

        Obj_ActiveChild t_Hole = InGameScene.Place<Obj_ActiveChild>("hole_1", 2, 3, c => c.Set("b_activeChild", true));
        GameObject t_Remote = Go("remote_in", false);
        t_Remote.transform.SetParent(t_Hole.transform, false);
        InGameScene.Tap(t_Hole.gameObject);
        Assert.False(t_Remote.activeSelf);
        TapWith(t_Hole, "item_remote_2");
        Assert.True(t_Remote.activeSelf);
    }

    [Fact]
    public void Stage5_WallMovesTwoStepsAndHoldsPopupsMeanwhile()
    {
        Begin(5);
        SkeletonAnimation t_Wall = TestHelpers.Make<SkeletonAnimation>("Spine_Wall");
        // The wall starts at the second of its three animation steps.
        t_Wall.AnimationName = "ani_2_2";
        UI_Popup_Base t_WallPopup = Popup<UI_Popup_Base>(c => c.gameObject.AddComponent<Animator>());
        Obj_Popup t_WallObj = Opener("Wall", t_WallPopup, -4, t_Wall.gameObject);
        UI_Popup_Base t_Other = Popup<UI_Popup_Base>(null);
        Obj_Popup t_OtherObj = Opener("Popup_Other", t_Other);

        // The scene's event calls the wall's Set_Gimic.
        t_WallObj.SendMessage("Set_Gimic");
        Assert.Equal("ani_2_3", t_Wall.AnimationName);
        // While the wall is moving, Find on the other opener does not show its popup.
        t_OtherObj.Find();
        Assert.False(t_Other.gameObject.activeSelf);
        TestHelpers.Run(1.1f);
        // After 1.1 seconds the wall has taken its second step and triggered "Gimic_0" twice. A
        // further Set_Gimic adds no trigger, and the other popup can then be opened.
        Assert.Equal("ani_2_4", t_Wall.AnimationName);
        Assert.Equal(new[] { "Gimic_0", "Gimic_0" }, t_WallPopup.GetComponent<Animator>().Triggers);
        t_WallObj.SendMessage("Set_Gimic");
        Assert.Equal(2, t_WallPopup.GetComponent<Animator>().Triggers.Count);
        Open(t_OtherObj);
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

        // 5-3-1-2 uses the code's digits in another order. It opens the lock at once and disables
        // the opener, and the popup closes within 1.5 seconds.
        t_Popup.Touch_NumPad_5(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_2();
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void Stage6_MopCleansTheStainAndKeyNineOpensTheDoor()
    {
        Begin(6, "s6_mop_2", "item_key9");
        Obj_Normal t_Stain = InGameScene.Place<Obj_Normal>("s1_1_stain", 2, 3, c => c.b_canEnableSprite = true);
        // The stain's own collider is its off list, so the mop both hides the sprite and makes the
        // stain untappable.
        t_Stain.Set("m_ObjColliderOffList", new List<Collider2D> { t_Stain.GetComponent<Collider2D>() });
        InGameScene.Tap(t_Stain.gameObject);
        Assert.True(t_Stain.GetComponent<SpriteRenderer>().enabled);
        TapWith(t_Stain, "s6_mop_2");
        Assert.False(t_Stain.GetComponent<SpriteRenderer>().enabled);
        Assert.False(t_Stain.GetComponent<Collider2D>().enabled);

        GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
        Obj_Door t_Door = Door("Door_Clear", 2, false, t_Shut, t_Unlocked);
        TapWith(t_Door, "item_key9");
        Assert.True(t_Unlocked.activeSelf && !Has("item_key9"));
    }
    #endregion

    #region Stage 7
    [Fact]
    public void Stage7_NipperCutsWiresOneThreeFourElseTheGameIsOver()
    {
        // Rebuilds stage 7 from scratch through Begin, so each call starts from a clean scene.
        // Without the nipper in hand, wire 2 does not light, so the helper holds the nipper only
        // afterwards.
        S7_Popup_1 Stage7(out GameObject _opened, out Obj_Door _door)
        {
            Begin(7, "c1_s13_item_nipper");
            GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
            _door = Door("Door_Clear", 2, true, t_Shut, t_Unlocked);
            S7_Popup_1 t_Popup = Popup<S7_Popup_1>(c => c.Set("m_ButtonOffList", Gos(5, true)).Set("m_ButtonOnList", Gos(5))
                .Set("m_ScreenError", TestHelpers.Make<UI2DSprite>("Error")).Set("m_ScreenOpen", Go("Open", false)).Set("m_AnimationCurve", Curve()));
            _opened = Go("box_open", false);
            Open(Opener("Popup_Lock", t_Popup, Go("box"), _opened, _door.gameObject));
            t_Popup.Touch_NumPad_2();
            Assert.False(TestHelpers.Get<List<GameObject>>(t_Popup, "m_ButtonOnList")[1].activeSelf);
            Hold("c1_s13_item_nipper");
            return t_Popup;
        }

        S7_Popup_1 t_Popup = Stage7(out GameObject t_Opened, out Obj_Door t_Door);
        // Wires 1, 3 and 4 open the box and show the door's unlocked object, the second affected
        // object.
        t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_4();
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(TestHelpers.Get<List<GameObject>>(t_Door, "affectedObjs")[1].activeSelf);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);

        t_Popup = Stage7(out t_Opened, out t_Door);
        // The game-over screen is created only for the wrong run.
        GameObject t_GameOver = GameOverScreen();
        // Cutting wire 2 in the set makes the game end within a second and leaves the box closed.
        t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_3();
        TestHelpers.Run(1f);
        Assert.False(t_Opened.activeSelf);
        Assert.True(t_GameOver.activeSelf);
    }
    #endregion

    #region Stage 8
    [Fact]
    public void Stage8_ToggledEShapeOpensTheSafeAndTheDoor()
    {
        Begin(8);
        GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
        Obj_Door t_Door = Door("Door_Clear", 2, true, t_Shut, t_Unlocked);
        S8_Popup_1 t_Popup = Popup<S8_Popup_1>(c => c.Set("m_ButtonOnList", Gos(15))
            .Set("m_ScreenError", TestHelpers.Make<UI2DSprite>("Error")).Set("m_ScreenOpen", Go("Open", false)));
        GameObject t_Closed = Go("safe"), t_Opened = Go("safe_open", false);
        Open(Opener("Popup_Lock", t_Popup, t_Closed, t_Opened, t_Door.gameObject));

        // Pressing 2_2 twice toggles it back off.
        t_Popup.Touch_NumPad_2_2();
        t_Popup.Touch_NumPad_2_2();
        // On a five-row, three-column grid, these ten cells plus 5_3 make the E: rows 1, 3 and 5
        // are full, and rows 2 and 4 have only their first cell. The safe stays shut until the
        // last cell is pressed.
        foreach (string t_Cell in new[] { "1_1", "1_2", "1_3", "2_1", "3_1", "3_2", "3_3", "4_1", "5_1", "5_2" })
            t_Popup.SendMessage("Touch_NumPad_" + t_Cell);
        Assert.True(t_Closed.activeSelf);
        t_Popup.Touch_NumPad_5_3();
        Assert.True(t_Opened.activeSelf);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(t_Unlocked.activeSelf);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    #endregion

    #region Stage 9
    [Fact]
    public void Stage9_ButtonsInTheDrawnOrderPlayTheSuccessAnimation()
    {
        Begin(9);
        Animator t_SuccessAni = TestHelpers.Make<Animator>("SuccessAni", c => c.enabled = false);
        S9_BasePuzzle t_Puzzle = TestHelpers.Make<S9_BasePuzzle>("S9_BasePuzzle", c => c.Set("m_SuccessAni", t_SuccessAni));
        List<S9_BasePuzzleButton> t_Buttons = Enumerable.Range(0, 4).Select(i => InGameScene.Place<S9_BasePuzzleButton>("Button_" + i, 3 * i - 5, -2,
            c => c.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOn", Go("On", false)))).ToList();
        t_Puzzle.Set("m_ButtonList", t_Buttons);
        // A short run lets each button get its m_Index, and sorting by it gives the order the
        // buttons must be pressed in.
        TestHelpers.Run(0.1f);
        List<S9_BasePuzzleButton> t_Order = t_Buttons.OrderBy(b => TestHelpers.Get<int>(b, "m_Index")).ToList();

        InGameScene.Tap(t_Order[0].gameObject);
        // Skipping from the first button to the third leaves no button lit.
        InGameScene.Tap(t_Order[2].gameObject);
        Assert.DoesNotContain(t_Buttons, b => b.Get_IsButtonOn());
        foreach (S9_BasePuzzleButton t_Button in t_Order)
            InGameScene.Tap(t_Button.gameObject);
        // The full order enables the success animator and disables every button's collider.
        Assert.True(t_SuccessAni.enabled);
        Assert.All(t_Buttons, b => Assert.False(b.GetComponent<Collider2D>().enabled));
    }
    #endregion

    #region Stage 10
    [Fact]
    public void Stage10_DialsSevenTwoThreeNineUnlockTheDoor()
    {
        Begin(10);
        GameObject t_Shut = Go("door_shut"), t_Unlocked = Go("door_unlocked", false);
        Obj_Door t_Door = Door("Door_Clear", 2, true, t_Shut, t_Unlocked);
        S10_Popup_2 t_Popup = Popup<S10_Popup_2>(c => c.Set("m_ScreenOpen", Go("Open", false))
            .Set("m_NumList", Sprites(4)).Set("m_NumSpriteList", Images(12)));
        GameObject t_Shown = Go("puzzle_open", false);
        Open(Opener("Popup_Puzzle", t_Popup, t_Shown, t_Door.gameObject));

        int[] t_Turns = { 7, 2, 3, 9 };
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < t_Turns[i]; j++) t_Popup.SendMessage("Touch_NumPad_" + (i + 1));
        Assert.Equal("num_9", TestHelpers.Get<List<UI2DSprite>>(t_Popup, "m_NumList")[3].sprite2D.name);
        Assert.True(t_Shown.activeSelf);
        // Solving the dials shows the puzzle object, swaps the door's shut and unlocked objects,
        // and reports the puzzle lock as released, so the next tap opens the door.
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(t_Unlocked.activeSelf && !t_Shut.activeSelf);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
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
            // Each of the six wheels gets four sprites.
            for (int i = 1; i <= 6; i++) c.Set("m_NumList_" + i, Sprites(4));
        });
        GameObject t_Cover = Go("cover");
        Obj_Item t_Key = InGameScene.Place<Obj_Item>("c1_s11_item_key", -4, -2);
        t_Key.GetComponent<Collider2D>().enabled = false;
        Open(Opener("Popup_Puzzle", t_Popup, t_Cover, t_Key.gameObject));

        int[] t_Turns = { 2, 1, 7, 4, 5, 3 };
        for (int i = 0; i < 6; i++)
            for (int j = 0; j < t_Turns[i]; j++) t_Popup.SendMessage("Touch_NumPad_" + (i + 1));
        // Three presses on wheel 6 make its second sprite "num_3".
        Assert.Equal("num_3", TestHelpers.Get<List<UI2DSprite>>(t_Popup, "m_NumList_6")[1].sprite2D.name);
        // The result is reported as the popup closes.
        Assert.False(t_Key.GetComponent<Collider2D>().enabled);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Cover.activeSelf);
        Assert.True(t_Key.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Stage11_MagnetPullsTheKeyThatOpensTheDoor()
    {
        Begin(11, "c1_s11_item_magnet_2", "c1_s11_item_key");
        Obj_Item t_Key = InGameScene.Place<Obj_Item>("c1_s11_item_key", -4, -2);
        InGameScene.Tap(t_Key.gameObject);
        // A plain tap does not pick up the key. With the magnet, the key is taken and the magnet
        // stays in the inventory.
        Assert.False(Has("c1_s11_item_key"));
        TapWith(t_Key, "c1_s11_item_magnet_2");
        Assert.True(Has("c1_s11_item_key") && Has("c1_s11_item_magnet_2"));
        TestHelpers.Run(1.1f);

        Obj_Door t_Door = Door("Door_Clear", 2, false);
        InGameScene.Tap(t_Door.gameObject);
        // Two taps without the key leave the door shut. One tap with the key uses it up, and the
        // following tap opens the door.
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(ShownOpen(t_Door));
        InGameScene.UseItem("c1_s11_item_key");
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(Has("c1_s11_item_key"));
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
    }
    #endregion

    #region Stage 12
    [Fact]
    public void Stage12_SixButtonsInTheDrawnOrderLowerTheChainAndOpenTheBox()
    {
        Begin(12);
        Transform t_Chain = Go("Chain").transform;
        BoxCollider2D t_Box = TestHelpers.Make<BoxCollider2D>("ItemBox", c => c.enabled = false);
        S12_BasePuzzle t_Puzzle = TestHelpers.Make<S12_BasePuzzle>("S12_BasePuzzle", c => c.Set("m_ChainTF", t_Chain).Set("m_ItemBox", t_Box));
        List<S12_BasePuzzleButton> t_Buttons = Enumerable.Range(0, 6).Select(i => InGameScene.Place<S12_BasePuzzleButton>("Button_" + i, 2 * i - 5, -2,
            c => c.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOn", TestHelpers.Make<SpriteRenderer>("On", r => r.enabled = false)))).ToList();
        t_Puzzle.Set("m_ButtonList", t_Buttons);
        TestHelpers.Run(0.1f);
        List<S12_BasePuzzleButton> t_Order = t_Buttons.OrderBy(b => TestHelpers.Get<int>(b, "m_Index")).ToList();

        // A second press out of order leaves no button lit and the chain at its start.
        InGameScene.Tap(t_Order[0].gameObject);
        TestHelpers.Run(1f);
        InGameScene.Tap(t_Order[2].gameObject);
        TestHelpers.Run(1f);
        Assert.DoesNotContain(t_Buttons, b => b.Get_IsButtonOn());
        // Each move stops a frame short of its end.
        Assert.InRange(t_Chain.localPosition.y, -0.01f, 0f);
        // Each press gets a full second to finish the chain's move before the next press.
        foreach (S12_BasePuzzleButton t_Button in t_Order)
        {
            InGameScene.Tap(t_Button.gameObject);
            TestHelpers.Run(1f);
        }
        // After all six presses the chain ends near −2.12, and the item box collider is enabled.
        Assert.InRange(t_Chain.localPosition.y, -2.13f, -2.12f);
        Assert.True(t_Box.enabled);
    }

    [Fact]
    public void Stage12_KeypadSevenTwoThreeNineOpensTheDoor()
    {
        Begin(12);
        Obj_Door t_Door = Door("Door_Clear", 2, true);
        S12_Popup_1 t_Popup = Popup<S12_Popup_1>(c => c.Set("m_NumList", Sprites(4)).Set("m_NumImageList", Images(10))
            .Set("m_ScreenNum", Go("Num")).Set("m_ScreenError", Go("Error", false)).Set("m_ScreenOpen", Go("Open", false))
            .Set("m_ScreenErrorList", Sprites(1)).Set("m_ScreenOpenList", Sprites(1)).Set("m_AnimationCurve", Curve()));
        Open(Opener("Popup_NumLock", t_Popup, t_Door.gameObject));

        // The zero key enters 0 and shows the last sprite, the one after 9.
        t_Popup.Touch_NumPad_0();
        Assert.Same(TestHelpers.Get<List<Sprite>>(t_Popup, "m_NumImageList")[9], TestHelpers.Get<List<UI2DSprite>>(t_Popup, "m_NumList")[0].sprite2D);
        Assert.Equal(0, TestHelpers.Get<List<int>>(t_Popup, "m_NumCountList")[0]);
        // Del clears the 0 before the real code is entered.
        t_Popup.Touch_NumPad_Del();

        // The wrong code shows the error screen, which is gone 2 seconds later.
        t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_8();
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);
        TestHelpers.Run(2f);
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);

        t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_3(); t_Popup.Touch_NumPad_9();
        // The right code reports the puzzle as unlocked at once. After 2.5 seconds the flag is
        // cleared again, the door shows open and the popup has closed.
        Assert.True(t_Door.Get_IsPuzzle_UnLock());
        TestHelpers.Run(2.5f);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(ShownOpen(t_Door));
        Assert.False(t_Popup.gameObject.activeSelf);
    }
    [Fact]
    public void Stage12_WormBoxOpensAndTheHammerBreaksTheVaseAndTheHandleWorksTheLever()
    {
        Begin(12, "s2_hammer", "c1_s12_item_handle", "c1_s12_item_worm", "c1_s12_item_key");
        Obj_Item t_Worm = InGameScene.Place<Obj_Item>("c1_s12_item_worm", -6, -2, null, false);
        // A plain tap on the worm box reveals the worm without any item.
        Obj_Normal t_WormBox = InGameScene.Place<Obj_Normal>("wormbox_1", -6, 3, c => c.Set("hided_Obj_Items", new[] { t_Worm }));
        InGameScene.Tap(t_WormBox.gameObject);
        Assert.True(t_Worm.gameObject.activeSelf);

        Sprite t_Broken = Resources.Load<Sprite>("vase_broken");
        Obj_Item t_Key = InGameScene.Place<Obj_Item>("c1_s12_item_key", -2, -2, null, false);
        Obj_Normal t_Vase = InGameScene.Place<Obj_Normal>("flowervase_1", -2, 3, c => c.Set("m_ObjSpriteOn", t_Broken).Set("hided_Obj_Items", new[] { t_Key }));
        // The vase needs the hammer. Breaking it swaps in the broken sprite and reveals the hidden
        // key.
        InGameScene.Tap(t_Vase.gameObject);
        Assert.False(t_Key.gameObject.activeSelf);
        TapWith(t_Vase, "s2_hammer");
        Assert.Same(t_Broken, t_Vase.GetComponent<SpriteRenderer>().sprite);
        Assert.True(t_Key.gameObject.activeSelf);

        Obj_ActiveChild t_Lever = InGameScene.Place<Obj_ActiveChild>("Lever", 2, 3, c => c.Set("b_activeChild", true));
        GameObject t_Pulled = Go("lever_on", false);
        t_Pulled.transform.SetParent(t_Lever.transform, false);
        InGameScene.Tap(t_Lever.gameObject);
        Assert.False(t_Pulled.activeSelf);
        TapWith(t_Lever, "c1_s12_item_handle");
        Assert.True(t_Pulled.activeSelf);
    }
    #endregion

    #region Stage 13
    [Fact]
    public void Stage13_SpongeTakesTheTornPieceOffTheBoard()
    {
        Begin(13, "c1_s13_item_sponge1", "c1_s13_item_sponge2");
        Obj_Item t_Piece = InGameScene.Place<Obj_Item>("c1_s13_item_sponge2", 2, 3);
        // A plain tap does not take the torn piece. With sponge 1, the piece is taken and sponge 1
        // is used up.
        InGameScene.Tap(t_Piece.gameObject);
        Assert.False(Has("c1_s13_item_sponge2"));
        TapWith(t_Piece, "c1_s13_item_sponge1");
        Assert.True(Has("c1_s13_item_sponge2") && !Has("c1_s13_item_sponge1"));
    }

    [Fact]
    public void Stage13_NipperCutsTheVentLockAndShowsTheRedKey()
    {
        Begin(13, "c1_s13_item_nipper");
        S13_Popup_1 t_Popup = Popup<S13_Popup_1>(c => c.Set("m_Collider2D", TestHelpers.Make<BoxCollider2D>("Lock")).Set("m_RedKeyObj", Go("key_R", false)));
        GameObject t_Vent = Go("vent_open", false);
        Open(Opener("Popup_bvent", t_Popup, t_Vent));
        // Without the nipper in hand, the vent stays closed. With it, the vent opens, the red key
        // shows and the lock collider is disabled.
        t_Popup.Use_Nipper();
        Assert.False(t_Vent.activeSelf);
        Hold("c1_s13_item_nipper");
        t_Popup.Use_Nipper();
        Assert.True(t_Vent.activeSelf);
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_RedKeyObj").activeSelf);
        Assert.False(TestHelpers.Get<BoxCollider2D>(t_Popup, "m_Collider2D").enabled);
    }

    private static void Stage13_KeyOpensCabinet<T>(string _item, string _opener, bool _consumed, Action<T> _fill) where T : UI_Popup_Base
    {
        Begin(13, _item);
        T t_Popup = Popup<T>(_fill);
        GameObject t_Closed = Go("closed"), t_Opened = Go("opened", false);
        Obj_Popup t_Opener = Opener(_opener, t_Popup, t_Closed, t_Opened);
        Open(t_Opener);
        // Use_Key is called by name, so each popup type T needs a method with that name. Without
        // the item in hand, the popup is still open after 1.5 seconds.
        t_Popup.SendMessage("Use_Key");
        TestHelpers.Run(1.5f);
        Assert.True(t_Popup.gameObject.activeSelf);
        Hold(_item);
        t_Popup.SendMessage("Use_Key");
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_Lock").activeSelf);
        // _consumed decides whether the item leaves the inventory. The red and green keys are used
        // up, and the driver is kept.
        Assert.Equal(!_consumed, Has(_item));
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.True(t_Opened.activeSelf && !t_Closed.activeSelf);
        // On success the popup closes by itself, the closed object gives way to the opened one,
        // and the opener can no longer be tapped.
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void Stage13_RedKeyOpensTheRedCabinet()
    {
        Stage13_KeyOpensCabinet<S13_Popup_2>("c1_s13_item_key_R", "Popup_cabinet_R", true, c => c.Set("m_Lock", Go("Lock")).Set("m_UnLock", Go("UnLock", false)));
    }

    [Fact]
    public void Stage13_DriverOpensTheYellowCabinet()
    {
        Stage13_KeyOpensCabinet<S13_Popup_3>("c1_s13_item_driver", "Popup_cabinet_Y", false, c => c.Set("m_Lock", Go("Lock")));
    }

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

    [Fact]
    public void Stage13_GreenKeyOpensTheGreenCabinet()
    {
        Stage13_KeyOpensCabinet<S13_Popup_5>("c1_s13_item_key_G", "Popup_cabinet_G", true, c => c.Set("m_Lock", Go("Lock")).Set("m_UnLock", Go("UnLock", false)));
    }

    [Fact]
    public void Stage13_DriverCoverAndHandleWorkTheSwitch()
    {
        Begin(13, "c1_s13_item_driver", "c1_s12_item_handle");
        BoxCollider2D t_Cover = TestHelpers.Make<BoxCollider2D>("Cover", c => c.enabled = false);
        BoxCollider2D t_Handle = TestHelpers.Make<BoxCollider2D>("Handle");
        t_Handle.gameObject.SetActive(false);
        S13_Popup_6 t_Popup = Popup<S13_Popup_6>(c => c.Set("m_Screw", Go("Screw")).Set("m_CoverCollider", t_Cover)
            .Set("m_HandleObj", t_Handle).Set("m_HandleOn", Go("HandleOn", false)).Set("m_HandleOff", Go("HandleOff")));
        // Room objects 2, 3 and 5 start hidden.
        List<GameObject> t_Room = Gos(6, true);
        t_Room[2].SetActive(false);
        t_Room[3].SetActive(false);
        t_Room[5].SetActive(false);
        Open(Opener("Popup_switch", t_Popup, t_Room.ToArray()));

        Hold("c1_s13_item_driver");
        // The driver hides object 0 and enables the cover's collider. Opening the cover then hides
        // object 1 and shows the handle.
        t_Popup.Use_Driver();
        Assert.False(t_Room[0].activeSelf);
        Assert.True(t_Cover.enabled);
        t_Popup.Open_Cover();
        Assert.False(t_Room[1].activeSelf);
        Assert.True(t_Handle.gameObject.activeSelf);
        // Without the handle item in hand, Use_Handle changes nothing. With it, object 2 shows.
        t_Popup.Use_Handle();
        Assert.False(t_Room[2].activeSelf);
        Hold("c1_s12_item_handle");
        t_Popup.Use_Handle();
        Assert.True(t_Room[2].activeSelf);
        // The handle states swap objects 2 to 5 between off (hidden, shown, hidden, shown) and on
        // (the reverse).
        t_Popup.Set_HandleOff();
        Assert.Equal(new[] { false, true, false, true }, t_Room.Skip(2).Select(o => o.activeSelf));
        t_Popup.Set_HandleOn();
        Assert.Equal(new[] { true, false, true, false }, t_Room.Skip(2).Select(o => o.activeSelf));
    }

    [Fact]
    public void Stage13_PlateTurnedToFourAnglesInSixteenMovesOpensTheDoor()
    {
        Begin(13, "c1_s13_item_plate");
        Transform t_Plate = Go("Plate").transform;
        S13_Popup_7 t_Popup = Popup<S13_Popup_7>(c => c.Set("m_PlateObj", Go("PlateSlot")).Set("m_ButtonObj", Go("Buttons", false))
            .Set("m_PlateTF", t_Plate).Set("m_Red", TestHelpers.Make<UI2DSprite>("Red")).Set("m_AnimationCurve", Curve())
            .Set("m_CountNumList", Sprites(2)).Set("m_NumSpriteList", Images(10)).Set("m_Green", Gos(4)));
        GameObject t_Plated = Go("plate_on", false), t_Passage = Go("passage", false);
        Obj_Popup t_Opener = Opener("Popup_Door", t_Popup, t_Plated, t_Passage);
        Open(t_Opener);
        Hold("c1_s13_item_plate");
        // Using the plate fills the slot by showing the plated object.
        t_Popup.Use_Plate();
        Assert.True(t_Plated.activeSelf);

        void Turn(int _times, bool _left)
        {
            for (int i = 0; i < _times; i++)
            {
                // Each arrow press gets 0.6 seconds to finish its turn.
                if (_left) t_Popup.Use_Left_Arrow(); else t_Popup.Use_Right_Arrow();
                TestHelpers.Run(0.6f);
            }
        }
        // A wrong angle lights red and turns everything back.
        Turn(2, false);
        t_Popup.SolutionCheck();
        TestHelpers.Run(2.5f);
        // After a wrong check and the 2.5-second red reset, the move count is back at 16 and the
        // angle index at 0.
        Assert.Equal(16, TestHelpers.Get<int>(t_Popup, "m_NumCount"));
        Assert.Equal(0, TestHelpers.Get<int>(t_Popup, "m_PlateAngleIndex"));

        // Out of moves, the plate turns back; a press during that turn is refused.
        Turn(16, false);
        t_Popup.Use_Right_Arrow();
        t_Popup.Use_Left_Arrow();
        TestHelpers.Run(1f);
        Assert.Equal(16, TestHelpers.Get<int>(t_Popup, "m_NumCount"));
        Assert.Equal(0, TestHelpers.Get<int>(t_Popup, "m_PlateAngleIndex"));
        Assert.Equal(0f, t_Plate.localEulerAngles.z);

        // The four correct checks use 3 + 5 + 2 + 6 = 16 moves, the full count. The opener then
        // hides, the passage shows and the popup closes.
        Turn(3, false); t_Popup.SolutionCheck();
        Turn(5, true); t_Popup.SolutionCheck();
        Turn(2, true); t_Popup.SolutionCheck();
        Turn(6, true); t_Popup.SolutionCheck();
        TestHelpers.Run(1.5f);
        Assert.False(t_Opener.gameObject.activeSelf);
        Assert.True(t_Passage.activeSelf);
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

        // 1-7-4-2 is wrong. After 2 seconds the safe is still shut and the error screen is gone.
        t_Popup.Touch_NumPad_1(); t_Popup.Touch_NumPad_7(); t_Popup.Touch_NumPad_4(); t_Popup.Touch_NumPad_2();
        TestHelpers.Run(2f);
        Assert.True(t_Closed.activeSelf);
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);

        // 1-7-2-4 opens the safe, and the popup closes within 2.5 seconds.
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
        Obj_ActiveChild t_Switch = InGameScene.Place<Obj_ActiveChild>("Switch", -4, -2);
        t_Switch.GetComponent<Collider2D>().enabled = false;
        Open(Opener("Popup_Switch2", t_Popup, t_Off, t_Switch.gameObject, t_Lamp, t_Light));

        // Out of order: the error fade clears every button.
        t_Popup.Touch_NumPad_2();
        for (int i = 1; i <= 24; i++) t_Popup.SendMessage("Touch_NumPad_" + i);
        TestHelpers.Run(2f);
        Assert.All(TestHelpers.Get<List<GameObject>>(t_Popup, "m_NumList"), b => Assert.False(b.activeSelf));

        // The run 1 to 24 in order closes the popup, hides the off switch, enables the switch's
        // collider and shows the lamp and its light.
        for (int i = 1; i <= 24; i++) t_Popup.SendMessage("Touch_NumPad_" + i);
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Off.activeSelf);
        Assert.True(t_Switch.GetComponent<Collider2D>().enabled);
        Assert.True(t_Lamp.activeSelf && t_Light.activeSelf);
    }

    [Fact]
    public void Stage14_KnifeCutsRopesTwoFourSevenElseTheGameIsOver()
    {
        // Rebuilds stage 14 through Begin for each run. The door starts with its collider
        // disabled, and its room list is ropes, door, hint and cut ropes, in that order.
        S14_Popup_5 Stage14(out List<GameObject> _room, out Obj_Door _door)
        {
            Begin(14, "c1_s14_item_knife2");
            _door = Door("Door_Clear", 2, true);
            _door.GetComponent<Collider2D>().enabled = false;
            S14_Popup_5 t_Popup = Popup<S14_Popup_5>(c => c.Set("m_ButtonOffList", Gos(7, true)).Set("m_ButtonOnList", Gos(7))
                .Set("m_ScreenError", TestHelpers.Make<UI2DSprite>("Error")).Set("m_ScreenOpen", Go("Open", false)).Set("m_AnimationCurve", Curve()));
            _room = new List<GameObject> { Go("ropes"), _door.gameObject, Go("hint"), Go("cut_ropes", false) };
            Open(Opener("Popup_Switch1", t_Popup, _room.ToArray()));
            // Without the knife in hand, rope 2 does not light, so the helper holds the knife only
            // afterwards.
            t_Popup.Touch_NumPad_2();
            Assert.False(TestHelpers.Get<List<GameObject>>(t_Popup, "m_ButtonOnList")[1].activeSelf);
            Hold("c1_s14_item_knife2");
            return t_Popup;
        }

        S14_Popup_5 t_Popup = Stage14(out List<GameObject> t_Room, out Obj_Door t_Door);
        t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_4(); t_Popup.Touch_NumPad_7();
        // Ropes 2, 4 and 7 hide the ropes and the hint, keep the door, show the cut ropes and
        // enable the door's collider, so a tap then opens the door.
        Assert.Equal(new[] { false, true, false, true }, t_Room.Select(o => o.activeSelf));
        Assert.True(t_Door.GetComponent<Collider2D>().enabled);
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        TestHelpers.Run(1.5f);
        Assert.False(t_Popup.gameObject.activeSelf);
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));

        t_Popup = Stage14(out t_Room, out t_Door);
        GameObject t_GameOver = GameOverScreen();
        // Cutting rope 6 leaves the ropes up and shows the game-over screen within a second.
        t_Popup.Touch_NumPad_2(); t_Popup.Touch_NumPad_4(); t_Popup.Touch_NumPad_6();
        TestHelpers.Run(1f);
        Assert.True(t_Room[0].activeSelf);
        Assert.True(t_GameOver.activeSelf);
    }

    [Fact]
    public void Stage14_RopeLampLighterAndPickaxWorkOnTheirObjects()
    {
        Begin(14, "c1_s14_item_rope1", "c1_s14_item_rope2", "c1_s14_item_lamp2", "c1_s14_item_lighter", "c1_s14_item_pickax2");
        Obj_Item t_Rope = InGameScene.Place<Obj_Item>("c1_s14_item_rope2", -6, 3);
        // A plain tap does not take rope 2. With rope 1, rope 2 is taken and rope 1 is used up.
        InGameScene.Tap(t_Rope.gameObject);
        Assert.False(Has("c1_s14_item_rope2"));
        TapWith(t_Rope, "c1_s14_item_rope1");
        Assert.True(Has("c1_s14_item_rope2") && !Has("c1_s14_item_rope1"));
        TestHelpers.Run(1.1f);

        Obj_ActiveChild t_LampArea = InGameScene.Place<Obj_ActiveChild>("LampArea", -2, 3, c => c.Set("b_activeChild", true));
        GameObject t_LampHung = Go("lamp_hung", false);
        t_LampHung.transform.SetParent(t_LampArea.transform, false);
        // The lamp is used up when it is hung.
        TapWith(t_LampArea, "c1_s14_item_lamp2");
        Assert.True(t_LampHung.activeSelf && !Has("c1_s14_item_lamp2"));

        GameObject t_Dark = Go("dark"), t_Lit = Go("lit", false);
        Obj_ActiveChild t_Lamp = InGameScene.Place<Obj_ActiveChild>("lamp_2", 2, 3, c => c.Set("affectedObjs", new List<GameObject> { t_Dark, t_Lit }));
        // The lighter swaps the dark object for the lit one and stays in the inventory.
        TapWith(t_Lamp, "c1_s14_item_lighter");
        Assert.True(t_Lit.activeSelf && !t_Dark.activeSelf && Has("c1_s14_item_lighter"));

        Obj_ActiveChild t_Switch = InGameScene.Place<Obj_ActiveChild>("Switch_Area", 6, 3, c => c.Set("b_activeChild", true));
        GameObject t_Broken = Go("broken", false);
        t_Broken.transform.SetParent(t_Switch.transform, false);
        // A plain tap leaves the switch area whole, and the pickax shows its broken child.
        InGameScene.Tap(t_Switch.gameObject);
        Assert.False(t_Broken.activeSelf);
        TapWith(t_Switch, "c1_s14_item_pickax2");
        Assert.True(t_Broken.activeSelf);
    }
    #endregion
}
