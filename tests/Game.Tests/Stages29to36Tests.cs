/*
 * Drives the puzzles of stages 29 to 36 through the same calls a player's actions reach: a scene
 * is built for the stage, popups and world objects are made and wired by setting their fields, and
 * then taps, item selections, handler presses and timed frame runs follow in play order. Each test
 * starts with TestHelpers.Reset and InGameScene.Build, so scene and inventory state never carries
 * from one test to the next. A popup is opened only by tapping its opener, which also checks that
 * it showed. Most tests try a wrong input first and check that it clears before entering the right
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;
using static InGameScene;

/// <summary>
/// Stage puzzles 29 to 36, each started as the player starts it: a popup opened by tapping its world
/// object, a world object tapped, items given and used through the inventory, buttons pressed by
/// calling the handlers they name, frames run.
/// </summary>
public class Stages29to36Tests
{
    // ---- scene parts: popups hidden under the UI root as the scene holds them, openers in the room ----

    private static T Popup<T>(Action<T> fill = null) where T : UI_Popup_Base
    {
        // The Animator is added before the popup component, so it already exists when T is
        // attached; the optional fill then sets T's fields before any test code touches the popup.
        GameObject go = Go(typeof(T).Name);
        go.AddComponent<Animator>();
        T p = go.AddComponent<T>();
        fill?.Invoke(p);
        return p;
    }

    /// <summary>Places the world object that opens the popup at (x, 0).</summary>
    private static Obj_Popup Opener(string name, UI_Popup_Base popup, float x, params GameObject[] affected)
    {
        // The affected objects go into the opener's affectedObjs list in the order given, and the
        // list is empty when none are passed; the tests later check these objects to see what the
        // puzzle changed in the room.
        return InGameScene.Place<Obj_Popup>(name, x, 0, o => o.Set("m_UI_Popup_Base", popup).Set("affectedObjs", affected.ToList()));
    }

    /// <summary>Taps the opener; its popup shows.</summary>
    private static void Tap(Obj_Popup opener)
    {
        // Every call also asserts that the opener's popup is active, so a tap that is refused
        // fails here rather than at a later assertion.
        InGameScene.Tap(opener.gameObject);
        Assert.True(opener.m_UI_Popup_Base.gameObject.activeSelf);
    }

    private static Obj_Popup Open(string name, UI_Popup_Base popup, params GameObject[] affected)
    {
        // Openers made here always sit at x = 0; the cover test places two openers at -2 and 2
        // with Opener and Tap instead, so each can be tapped on its own.
        Obj_Popup t_Opener = Opener(name, popup, 0, affected);
        Tap(t_Opener);
        return t_Opener;
    }

    /// <summary>A clear door in the room; its child 0 is the open door.</summary>
    private static Obj_Door Door(bool locked = true)
    {
        // The locked flag goes into m_isPuzzleLock, so puzzles that unlock the door get a locked
        // one by default, while Door(false) gives a door that item use or a revealed popup can
        // open.
        return InGameScene.Door("Door_Clear", 2, 3, 0, 1, d => d.Set("m_isPuzzleLock", locked));
    }



    /// <summary>
    /// Objects start inactive unless active is true, so lamp, tile and pad lists begin all off and
    /// a test can assert that a wrong entry turns every one off again.
    /// </summary>
    private static List<GameObject> Gos(int n, bool active = false) { return Enumerable.Range(0, n).Select(i => Go("g" + i, active)).ToList(); }
    /// <summary>
    /// The sprite's object is made active, given its UI2DSprite, and only then set to the requested
    /// state, so the component is always attached before the object may be hidden.
    /// </summary>
    private static UI2DSprite Sprite(bool active = false) { UI2DSprite s = Go("s", true).AddComponent<UI2DSprite>(); s.gameObject.SetActive(active); return s; }
    private static List<UI2DSprite> Sprites(int n, bool active = false) { return Enumerable.Range(0, n).Select(i => Sprite(active)).ToList(); }
    /// <summary>
    /// Follows the same order as Sprite: the collider is added to an active object first, and its
    /// enabled flag is set afterwards.
    /// </summary>
    private static Collider2D Collider(bool enabled) { BoxCollider2D c = Go("Collider", true).AddComponent<BoxCollider2D>(); c.enabled = enabled; return c; }
    /// <summary>
    /// A straight 0 to 1 curve, given to popups that take an m_AnimationCurve field.
    /// </summary>
    private static AnimationCurve Curve() { return AnimationCurve.Linear(0, 0, 1, 1); }


    /// <summary>Types a code on Touch_NumPad_&lt;char&gt; keys.</summary>
    private static void Type(object popup, string code) { Press(popup, code.Select(c => "Touch_NumPad_" + c).ToArray()); }

    /// <summary>Turns dial i (Touch_NumPad_i+1) the given number of times, waiting after each turn when it rolls.</summary>
    private static void Dial(object popup, float wait, params int[] turns)
    {
        // Dials are turned in order from the first; a zero entry, such as the second dial in 9, 0,
        // 7, 5, skips that dial, and frames run for the wait after every press, even when the wait
        // is 0.
        for (int i = 0; i < turns.Length; i++)
        {
            for (int k = 0; k < turns[i]; k++)
            {
                Press(popup, "Touch_NumPad_" + (i + 1));
                TestHelpers.Run(wait);
            }
        }
    }

    // ---- Stage 29 ----

    [Fact]
    public void S29_NumberPlate_TakesTheMb41()
    {
        // Reset comes before Build in every test, so shared state such as
        // Common.Shared.m_isPopupAni and the inventory starts fresh.
        TestHelpers.Reset();
        InGameScene.Build(29, "c3_s1_item_mb41");
        Animator t_Plate = Go("numberplate").AddComponent<Animator>();
        S29_Popup_1 t_Popup = Popup<S29_Popup_1>(p => p.Set("m_numberplate", t_Plate));
        GameObject t_Shown = Go("plate_on");
        InGameScene.GiveItem("c3_s1_item_mb41");
        Open("Popup_numberplate", t_Popup, t_Shown);

        // Use_Item with no item selected must change nothing, so the plate object stays hidden
        // until the item is chosen in the inventory.
        t_Popup.Use_Item();
        Assert.False(t_Shown.activeSelf);
        InGameScene.UseItem("c3_s1_item_mb41");
        // The second call, with the item selected, shows the plate, shows the affected world
        // object and uses up the item, so nothing is left selected.
        t_Popup.Use_Item();

        Assert.True(t_Plate.gameObject.activeSelf);
        Assert.True(t_Shown.activeSelf);
        Assert.False(InGameScene.Inventory.IsExistUsingItem());
    }

    [Fact]
    public void S29_LockWheels_5728_OpenTheLock()
    {
        TestHelpers.Reset();
        InGameScene.Build(29);
        GameObject t_Open = Go("Open");
        S29_Popup_2 t_Popup = Popup<S29_Popup_2>(p => p.Set("m_Lock", Go("Lock", true)).Set("m_Open", t_Open)
            .Set("m_NumList", Gos(4, true).Select(g => g.transform).ToList()));
        GameObject t_Shown = Go("lock_open");
        Obj_Popup t_Opener = Open("Popup_lock", t_Popup, t_Shown);

        // The four dials get 5, 7, 2 and 8 presses, with 0.4 seconds after each so every roll can
        // finish before the next press.
        Dial(t_Popup, 0.4f, 5, 7, 2, 8);
        Assert.True(t_Open.activeSelf);
        // Each press moves a wheel by 91.9 units, so five presses leave the first wheel at 5 ×
        // 91.9 = 459.5 on y, checked to two decimal places.
        Assert.Equal(91.9f * 5, TestHelpers.Get<List<Transform>>(t_Popup, "m_NumList")[0].localPosition.y, 2);
        // The 1.5 seconds give the popup time to close; the opener itself then goes inactive,
        // rather than only losing its collider as in most other stages.
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.gameObject.activeSelf);
        Assert.True(t_Shown.activeSelf);
    }

    [Fact]
    public void S29_CarKey_AnyTapTurnsIt()
    {
        TestHelpers.Reset();
        InGameScene.Build(29);
        GameObject t_KeyOn = Go("CarKey_On");
        S29_Popup_3 t_Popup = Popup<S29_Popup_3>(p => p.Set("m_CarKey_Off", Go("CarKey_Off", true)).Set("m_CarKey_On", t_KeyOn));
        GameObject t_Shown = Go("cardoor_open");
        Obj_Popup t_Opener = Open("Popup_cardoor", t_Popup, t_Shown);

        // Use_Item is called with nothing selected, and the key still turns, which is what the
        // test name means by any tap.
        t_Popup.Use_Item();
        Assert.True(t_KeyOn.activeSelf);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_Shown.activeSelf);
    }

    [Fact]
    public void S29_Colours_4231_OpenTheScreenAndFindTheDoor()
    {
        TestHelpers.Reset();
        InGameScene.Build(29);
        List<UI2DSprite> t_Colors = Sprites(4, true);
        List<Sprite> t_ColorSprites = Images(5);
        S29_Popup_4 t_Popup = Popup<S29_Popup_4>(p => p.Set("m_AnimationCurve", Curve()).Set("m_ColorList", t_Colors)
            .Set("m_ColorSpriteList", t_ColorSprites).Set("m_ScreenOpen", Sprites(2)));
        Obj_Door t_Door = Door(false);
        t_Door.gameObject.SetActive(false);
        Obj_Popup t_Opener = Open("Popup_password", t_Popup, t_Door.gameObject);

        // The dials are turned with no wait, since this popup swaps sprites rather than rolling
        // wheels.
        Dial(t_Popup, 0f, 4, 2, 3, 1);
        // Four presses on the first dial leave its sprite at index 4 of the five colour sprites.
        Assert.Same(t_ColorSprites[4], t_Colors[0].sprite2D);
        // After 2.2 seconds the popup has closed, the opener's collider is off and the hidden door
        // is both shown and open, since it was made unlocked.
        TestHelpers.Run(2.2f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_Door.gameObject.activeSelf);
        Assert.True(TestHelpers.Get<bool>(t_Door, "m_isOpen"));
    }

    // ---- Stage 30 ----

    [Fact]
    public void S30_SafeDials_3677_OpenTheSafe()
    {
        TestHelpers.Reset();
        InGameScene.Build(30);
        GameObject t_Open = Go("Open");
        S30_Popup_7 t_Popup = Popup<S30_Popup_7>(p => p.Set("m_Lock", Go("Lock", true)).Set("m_Open", t_Open)
            .Set("m_Led_Lock", Go("Led_Lock", true)).Set("m_Led_Open", Sprite()).Set("m_AnimationCurve", Curve())
            .Set("m_NumList", Sprites(4, true)).Set("m_NumImageList", Images(10)));
        GameObject t_Closed = Go("safe_closed", true), t_Opened = Go("safe_open");
        Open("Popup_safe", t_Popup, t_Closed, t_Opened);

        // Presses 3, 6, 7 and 7 on the four dials; the open object shows at once, and the 2.6
        // seconds let the safe's close sequence run out before the world objects are checked.
        Dial(t_Popup, 0f, 3, 6, 7, 7);
        Assert.True(t_Open.activeSelf);
        TestHelpers.Run(2.6f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
    }

    [Fact]
    public void S30_CdPlayer_TakesTheCdInsteadOfOpening()
    {
        TestHelpers.Reset();
        InGameScene.Build(30, "c3_s7_item_cd_2");
        UI_Popup_Base t_Popup = Popup<UI_Popup_Base>();
        GameObject t_CdOn = Go("CD_On");
        Obj_Popup t_Opener = Opener("Popup_CD_Off", t_Popup, 0, t_CdOn);
        InGameScene.GiveItem("c3_s7_item_cd_2");
        // The CD is selected before the tap, so the tap on the CD opener places the CD instead of
        // opening the popup.
        InGameScene.UseItem("c3_s7_item_cd_2");

        InGameScene.Tap(t_Opener.gameObject);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.True(t_CdOn.activeSelf);
        // Negating the OR checks that both the collider and the sprite renderer are disabled, so
        // the empty player can be neither seen nor tapped again.
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled || t_Opener.GetComponent<SpriteRenderer>().enabled);
        Assert.False(InGameScene.Inventory.IsExistUsingItem());
    }

    [Fact]
    public void S30_ClearDoor_OpensWithTheKey_AndClearsTheStage()
    {
        TestHelpers.Reset();
        InGameScene.Build(30, "c3_s7_item_key");
        Obj_Door t_Door = Door(false);
        InGameScene.GiveItem("c3_s7_item_key");

        // The first tap, with the key held but not selected, must leave the door shut.
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(TestHelpers.Get<bool>(t_Door, "m_isOpen"));
        InGameScene.UseItem("c3_s7_item_key");
        // With the key selected, this tap uses it up and nothing stays selected; the next tap
        // shows the door open, and a further tap followed by 3 seconds of frames finishes the
        // stage.
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(InGameScene.Inventory.IsExistUsingItem());
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
        InGameScene.Tap(t_Door.gameObject);
        TestHelpers.Run(3f);

        // Finishing stage 30 stores the string "True" under Stage_31_Open in DataManager.Shard.
        Assert.Equal(bool.TrueString, DataManager.Shard.Load_Data("Stage_31_Open"));
    }

    // ---- Stage 31 ----

    [Fact]
    public void S31_UsbBoxWheels_1485_OpenTheBox()
    {
        TestHelpers.Reset();
        InGameScene.Build(31);
        Animator t_Lock = Go("Lock", true).AddComponent<Animator>();
        // The lock's Animator starts disabled, so finding it enabled after the right code shows
        // that the code started the lock animation.
        t_Lock.enabled = false;
        S31_Popup_1 t_Popup = Popup<S31_Popup_1>(p => p.Set("m_Lock", t_Lock).Set("m_NumList", Gos(4, true).Select(g => g.transform).ToList()));
        GameObject t_Closed = Go("usbbox_closed", true), t_Opened = Go("usbbox_open");
        Obj_Popup t_Opener = Open("Popup_usbbox", t_Popup, t_Closed, t_Opened);

        Dial(t_Popup, 0.4f, 1, 4, 8, 5);
        Assert.True(t_Lock.enabled);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
    }

    [Fact]
    public void S31_Projector_TakesTheUsb()
    {
        TestHelpers.Reset();
        InGameScene.Build(31, "item_usb");
        GameObject t_Usb = Go("Usb");
        S31_Popup_2 t_Popup = Popup<S31_Popup_2>(p => p.Set("m_Usb", t_Usb));
        GameObject t_Screen = Go("screen"), t_Light = Go("light");
        InGameScene.GiveItem("item_usb");
        Obj_Popup t_Opener = Open("Popup_projecter", t_Popup, t_Screen, t_Light);

        // As with the number plate, pressing before selecting the USB must leave it hidden.
        t_Popup.Use_Item();
        Assert.False(t_Usb.activeSelf);
        InGameScene.UseItem("item_usb");
        t_Popup.Use_Item();
        // After 1.5 seconds the popup has closed, the opener's collider is off, and both the
        // screen and the light are shown.
        TestHelpers.Run(1.5f);

        Assert.True(t_Usb.activeSelf);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_Screen.activeSelf && t_Light.activeSelf);
    }

    [Fact]
    public void S31_TilePattern_OpensTheModelBox_AndAWrongPatternClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(31);
        List<GameObject> t_Tiles = Gos(40);
        GameObject t_Open = Go("ScreenOpen");
        S31_Popup_3 t_Popup = Popup<S31_Popup_3>(p => p.Set("m_ScreenError", Sprite()).Set("m_ScreenOpen", t_Open)
            .Set("m_AnimationCurve", Curve()).Set("m_NumList", t_Tiles));
        GameObject t_Closed = Go("modelbox_closed", true), t_Opened = Go("modelbox_open");
        Open("Popup_modelbox", t_Popup, t_Closed, t_Opened);
        // The pattern lists 18 of the 40 tile indexes.
        int[] t_Pattern = { 5, 13, 17, 18, 19, 20, 21, 22, 23, 28, 29, 30, 31, 32, 35, 36, 37, 38 };

        // The first 17 pattern tiles plus tile 1 make a wrong entry of the same length; after 1.8
        // seconds every tile is off and the error screen is hidden again.
        Press(t_Popup, t_Pattern.Take(17).Append(1).Select(n => "Touch_NumPad_" + n).ToArray());
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Tiles, t => t.activeSelf);
        Assert.False(TestHelpers.Get<UI2DSprite>(t_Popup, "m_ScreenError").gameObject.activeSelf);

        // The full pattern is then pressed in the listed order, and the open screen shows at once,
        // before any frames run.
        Press(t_Popup, t_Pattern.Select(n => "Touch_NumPad_" + n).ToArray());
        Assert.True(t_Open.activeSelf);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
    }

    [Fact]
    public void S31_DoorLock_31371_OpensTheDoor_AndAWrongCodeClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(31);
        List<UI2DSprite> t_Nums = Sprites(5);
        S31_Popup_4 t_Popup = Popup<S31_Popup_4>(p => p.Set("m_NumList", t_Nums).Set("m_NumImageList", Images(9))
            .Set("m_ScreenError", Sprite()).Set("m_ScreenOpen", Go("ScreenOpen")).Set("m_AnimationCurve", Curve()));
        GameObject t_Closed = Go("lock", true), t_Opened = Go("lock_open");
        Obj_Door t_Door = Door();
        Open("Popup_DoorLock", t_Popup, t_Closed, t_Opened, t_Door.gameObject);

        // "31372" differs from the code only in its last digit; after the clear, all five digit
        // sprites are hidden and the error screen is off.
        Type(t_Popup, "31372");
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Nums, n => n.gameObject.activeSelf);
        Assert.False(TestHelpers.Get<UI2DSprite>(t_Popup, "m_ScreenError").gameObject.activeSelf);

        Type(t_Popup, "31371");
        // The right code shows the open lock and the door as open; the door was made locked, so
        // this popup is what opens it.
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.True(t_Opened.activeSelf);
        Assert.True(ShownOpen(t_Door));
    }

    // ---- Stage 32 ----

    [Fact]
    public void S32_Switchboard_WiredRight_LightsUp_AndAWrongWiringClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(32);
        S32_Popup_1 t_Popup = Popup<S32_Popup_1>(p =>
        {
            foreach (string side in new[] { "Left", "Right" })
            {
                // Each side gets five button off and on lists, five wire off objects and one on
                // list of five objects for each of its five wires, which is the shape the popup's
                // fields expect.
                p.Set("m_" + side + "_Button_Off_List", Gos(5, true)).Set("m_" + side + "_Button_On_List", Gos(5)).Set("m_" + side + "_Wire_Off_List", Gos(5, true));
                for (int i = 1; i <= 5; i++) p.Set("m_" + side + "_Wire_" + i + "_On_List", Gos(5));
            }
            p.Set("m_ScreenError", Sprite()).Set("m_ScreenOpen", Go("ScreenOpen")).Set("m_AnimationCurve", Curve());
        });
        GameObject t_A = Go("a"), t_B = Go("b"), t_C = Go("c");
        Obj_Popup t_Opener = Open("Popup_sboard", t_Popup, t_A, t_B, t_C);
        string[] t_Right = { "Touch_A", "Touch_Yellow", "Touch_B", "Touch_Red", "Touch_C", "Touch_Purple", "Touch_D", "Touch_White", "Touch_E", "Touch_Blue" };

        // Each left button 1 to 5 and each right button A to E is paired with a colour, which
        // makes ten picks per side; this first wiring is wrong.
        Press(t_Popup, new[] { "Touch_1", "Touch_Yellow", "Touch_2", "Touch_White", "Touch_3", "Touch_Blue", "Touch_4", "Touch_Purple", "Touch_5", "Touch_Red" }.Concat(t_Right).ToArray());
        // Just after the presses, element 2 of left wire 1's list is on, showing that the wire was
        // drawn before the error clears it.
        Assert.True(TestHelpers.Get<List<GameObject>>(t_Popup, "m_Left_Wire_1_On_List")[2].activeSelf);
        TestHelpers.Run(1.8f);
        // Once 1.8 seconds have passed, that wire element is off, left wire 1's off object is back
        // on and the error screen has closed.
        Assert.False(TestHelpers.Get<List<GameObject>>(t_Popup, "m_Left_Wire_1_On_List")[2].activeSelf);
        Assert.True(TestHelpers.Get<List<GameObject>>(t_Popup, "m_Left_Wire_Off_List")[0].activeSelf);
        Assert.False(TestHelpers.Get<UI2DSprite>(t_Popup, "m_ScreenError").gameObject.activeSelf);

        Press(t_Popup, "Touch_1", "Touch_A", "Touch_Yellow"); // the right button picked last takes the colour
        Assert.True(TestHelpers.Get<List<GameObject>>(t_Popup, "m_Right_Wire_1_On_List")[2].activeSelf);
        Assert.False(TestHelpers.Get<List<GameObject>>(t_Popup, "m_Left_Wire_1_On_List")[2].activeSelf);
        // The right wiring is entered with t_Right.Skip(2), because right button A was just given
        // Yellow by the line above, so only B to E are still needed.
        Press(t_Popup, new[] { "Touch_1", "Touch_White", "Touch_2", "Touch_Yellow", "Touch_3", "Touch_Blue", "Touch_4", "Touch_Purple", "Touch_5", "Touch_Red" }.Concat(t_Right.Skip(2)).ToArray());
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_A.activeSelf && t_B.activeSelf && t_C.activeSelf);
    }

    [Fact]
    public void S32_Lamps_13458_UnlockTheDoor_AndAWrongSetClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(32);
        List<GameObject> t_Lamps = Gos(9);
        S32_Popup_3 t_Popup = Popup<S32_Popup_3>(p => p.Set("m_NumOn_List", t_Lamps).Set("m_ScreenError", Sprite())
            .Set("m_ScreenOpen", Go("ScreenOpen")).Set("m_AnimationCurve", Curve()));
        GameObject t_Closed = Go("password", true), t_Opened = Go("password_open");
        Obj_Door t_Door = Door();
        Open("Popup_password", t_Popup, t_Closed, t_Opened, t_Door.gameObject);

        // "13459" is a wrong set; once it clears, all nine lamps are off and the error screen is
        // hidden.
        Type(t_Popup, "13459");
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Lamps, l => l.activeSelf);
        Assert.False(TestHelpers.Get<UI2DSprite>(t_Popup, "m_ScreenError").gameObject.activeSelf);

        Type(t_Popup, "13458");
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.True(t_Opened.activeSelf);
        // The right set shows the open password panel, yet both assertions check that the door
        // stays neither puzzle-unlocked nor shown open after this popup.
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.False(ShownOpen(t_Door));
    }

    // ---- Stage 33 ----

    [Fact]
    public void S33_BearDials_9075_OpenTheBear()
    {
        TestHelpers.Reset();
        InGameScene.Build(33);
        S33_Popup_3 t_Popup = Popup<S33_Popup_3>(p => p.Set("m_NumList", Sprites(4, true)).Set("m_NumImageList", Images(10)));
        GameObject t_Shown = Go("bear_open");
        Obj_Popup t_Opener = Open("Popup_Bear", t_Popup, t_Shown);

        // There is no wait between presses and no open check before the run; this test checks only
        // the end state after 1.5 seconds.
        Dial(t_Popup, 0f, 9, 0, 7, 5);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_Shown.activeSelf);
    }

    [Fact]
    public void S33_Pads_3_4_14_16_OpenTheDoor_AndAWrongSetClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(33);
        List<GameObject> t_Pads = Gos(16);
        S33_Popup_4 t_Popup = Popup<S33_Popup_4>(p => p.Set("m_ScreenError", Sprite()).Set("m_ScreenOpen", Go("ScreenOpen"))
            .Set("m_NumOn_List", t_Pads).Set("m_AnimationCurve", Curve()));
        GameObject t_Closed = Go("closed", true), t_Opened = Go("open"), t_Off = Go("off", true), t_On = Go("on");
        Obj_Door t_Door = Door();
        Open("Popup_password", t_Popup, t_Closed, t_Opened, t_Door.gameObject, t_Off, t_On);

        // The wrong set 3, 4, 14, 15 has the same size as the right one and differs in only one
        // pad.
        Press(t_Popup, "Touch_NumPad_3", "Touch_NumPad_4", "Touch_NumPad_14", "Touch_NumPad_15");
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Pads, l => l.activeSelf);
        Assert.False(TestHelpers.Get<UI2DSprite>(t_Popup, "m_ScreenError").gameObject.activeSelf);

        // The right pads are pressed in the order 16, 3, 14, 4, not in ascending order, so the
        // check takes the pads in any order.
        Press(t_Popup, "Touch_NumPad_16", "Touch_NumPad_3", "Touch_NumPad_14", "Touch_NumPad_4");
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        // Besides the door, the right set shows both the open and on world objects and hides the
        // off object.
        Assert.True(t_Opened.activeSelf && t_On.activeSelf);
        Assert.False(t_Off.activeSelf);
        Assert.True(ShownOpen(t_Door));
    }

    // ---- Stage 34 ----

    [Fact]
    public void S34_Pillow_TapPlaysItsAnimation()
    {
        TestHelpers.Reset();
        InGameScene.Build(34);
        Animator t_Ani = Go("PillowAni", true).AddComponent<Animator>();
        t_Ani.enabled = false;
        S34_Pillow t_Pillow = InGameScene.Place<S34_Pillow>("Pillow", 0, 0, p => p.Set("m_Pillow", t_Ani));

        // Tapping the pillow turns on its Animator and raises the shared m_isPopupAni flag, which
        // stays raised until Move_End runs.
        InGameScene.Tap(t_Pillow.gameObject);
        Assert.True(t_Ani.enabled);
        Assert.True(Common.Shared.m_isPopupAni);

        // Move_End is called directly here to end the animation and lower the shared flag.
        t_Pillow.Move_End();
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Fact]
    public void S34_Frame_CottonThenCutter()
    {
        TestHelpers.Reset();
        InGameScene.Build(34, "item_cotton_2", "item_cutter");
        GameObject t_Area = Go("cleanerArea", true), t_Frame2 = Go("Frame2");
        S34_Popup_1 t_Popup = Popup<S34_Popup_1>(p => p.Set("m_cleanerAreaCollider", t_Area).Set("m_Frame2", t_Frame2));
        GameObject t_Clean = Go("frame_clean"), t_Cut = Go("frame_cut");
        InGameScene.GiveItem("item_cotton_2");
        InGameScene.GiveItem("item_cutter");
        Obj_Popup t_Opener = Open("Popup_frame", t_Popup, t_Clean, t_Cut);

        InGameScene.UseItem("item_cotton_2");
        // Use_Cutter is tried while the cotton is selected, before the cleaner; the later cutter
        // step shows that the popup is still usable after this early call.
        t_Popup.Use_Cutter();
        t_Popup.Use_Cleaner();
        // Cleaning hides the cleaner area, shows the second frame and shows the clean frame in the
        // room, while the popup stays open for the cutter.
        Assert.False(t_Area.activeSelf);
        Assert.True(t_Frame2.activeSelf && t_Clean.activeSelf);

        InGameScene.UseItem("item_cutter");
        t_Popup.Use_Cutter();
        // Cutting with the cutter selected closes the popup within 1 second, makes the opener
        // inactive and shows the cut frame.
        TestHelpers.Run(1f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.gameObject.activeSelf);
        Assert.True(t_Cut.activeSelf);
    }

    [Fact]
    public void S34_FrameDials_9660_OpenTheFrame()
    {
        TestHelpers.Reset();
        InGameScene.Build(34);
        GameObject t_LedOpen = Go("Led_Open");
        S34_Popup_2 t_Popup = Popup<S34_Popup_2>(p => p.Set("m_Led_Lock", Go("Led_Lock", true)).Set("m_Led_Open", t_LedOpen)
            .Set("m_NumList", Sprites(4, true)).Set("m_NumImageList", Images(10)));
        GameObject t_Closed = Go("frame2", true), t_Opened = Go("frame2_open");
        Obj_Popup t_Opener = Open("Popup_frame2", t_Popup, t_Closed, t_Opened);

        // Presses 9, 6, 6 and 0 on the four dials; the open LED lights before any frames run.
        Dial(t_Popup, 0f, 9, 6, 6, 0);
        Assert.True(t_LedOpen.activeSelf);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.False(t_Closed.activeSelf);
        Assert.True(t_Opened.activeSelf);
    }

    [Fact]
    public void S34_Keyboard_Pledge_ShowsTheScreen_AndAWrongWordClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(34);
        List<UI2DSprite> t_Keys = Sprites(6);
        GameObject t_NumObj = Go("NumObj", true), t_Open = Go("ScreenOpen");
        // The key image list holds 36 sprites and six key slots are used; what each image shows
        // plays no part in the test.
        S34_Popup_3 t_Popup = Popup<S34_Popup_3>(p => p.Set("m_NumObj", t_NumObj).Set("m_NumList", t_Keys).Set("m_NumImageList", Images(36))
            .Set("m_ScreenOpen", t_Open).Set("m_AnimationCurve", Curve()));
        Open("Popup_computer", t_Popup);

        // "PLEDGS" differs from the word only in its last letter; after the 1.8 second clear,
        // every key sprite is hidden again.
        Type(t_Popup, "PLEDGS");
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Keys, k => k.gameObject.activeSelf);

        Type(t_Popup, "PLEDGE");
        TestHelpers.Run(1.5f);

        // The right word shows the open screen, hides the number area and leaves m_isPopupAni
        // lowered after the 1.5 seconds.
        Assert.True(t_Open.activeSelf);
        Assert.False(t_NumObj.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);
    }

    // ---- Stage 35 ----

    [Fact]
    public void S35_Microscope_TakesLightLensLensAndBlood_ThenShowsItsPopup()
    {
        TestHelpers.Reset();
        string[] t_Items = { "c3_s5_item_light-lens", "c3_s5_item_lens", "c3_s5_item_blood" };
        InGameScene.Build(35, t_Items);
        GameObject t_View = Go("Popup_Microscope");
        S35_Microscope t_Microscope = InGameScene.Place<S35_Microscope>("Microscope", 0, 0, m => m.Set("m_LightLens", Go("LightLens"))
            .Set("m_Lens", Go("Lens")).Set("m_Blood", Go("Blood")).Set("m_Popup", t_View));
        foreach (string t_Item in t_Items)
        {
            InGameScene.GiveItem(t_Item);
        }

        // Each item is selected and then applied by one tap, in the listed order; the view must
        // stay hidden until the last of the three is used.
        foreach (string t_Item in t_Items)
        {
            Assert.False(t_View.activeSelf);
            InGameScene.UseItem(t_Item);
            InGameScene.Tap(t_Microscope.gameObject);
        }

        Assert.True(t_View.activeSelf);
        // After the third item the microscope's collider is off and every inventory slot is empty,
        // so all three items were used up.
        Assert.False(t_Microscope.GetComponent<Collider2D>().enabled);
        Assert.All(InGameScene.Inventory.m_SlotList, s => Assert.True(s.Get_IsEmpty()));
    }

    [Fact]
    public void S35_Glasses_EachShowsWithItsAntiserum()
    {
        TestHelpers.Reset();
        string[] t_Items = { "c3_s5_item_anti-A", "c3_s5_item_anti-B", "c3_s5_item_anti-D" };
        InGameScene.Build(35, t_Items);
        UI2DSprite[] t_Glasses = { Sprite(true), Sprite(true), Sprite(true) };
        foreach (UI2DSprite g in t_Glasses) g.color = new Color(1, 1, 1, 0);
        S35_Popup_1 t_Popup = Popup<S35_Popup_1>(p => p.Set("m_Glass_1_On", t_Glasses[0]).Set("m_Glass_2_On", t_Glasses[1]).Set("m_Glass_3_On", t_Glasses[2]));
        foreach (string t_Item in t_Items) InGameScene.GiveItem(t_Item);
        Open("Popup_Glass", t_Popup);

        InGameScene.UseItem("c3_s5_item_anti-B");
        // Anti-B is given to glass 1 and refused, so it stays selected in the inventory.
        t_Popup.Use_Item_1();
        Assert.True(InGameScene.Inventory.IsUsingItem("c3_s5_item_anti-B"));
        for (int i = 0; i < 3; i++)
        {
            InGameScene.UseItem(t_Items[i]);
            Press(t_Popup, "Use_Item_" + (i + 1));
            // Each right item and glass pair raises its glass's alpha from 0 to 1 within 0.6
            // seconds.
            TestHelpers.Run(0.6f);
            Assert.Equal(1f, t_Glasses[i].color.a);
        }
    }

    [Fact]
    public void S35_MicroscopeViewer_ArrowsCycleTheViews()
    {
        TestHelpers.Reset();
        InGameScene.Build(35);
        List<GameObject> t_Views = Gos(3);
        t_Views[0].SetActive(true);
        S35_Popup_3 t_Popup = Popup<S35_Popup_3>(p => p.Set("m_Left", Go("Left", true)).Set("m_Right", Go("Right", true)).Set("m_MicroscopeList", t_Views));
        Open("Popup_Microscope", t_Popup);

        // Right moves the view from 0 to 1, and after the 0.6 second transition only view 1 shows.
        t_Popup.Use_Right();
        TestHelpers.Run(0.6f);
        Assert.True(t_Views[1].activeSelf);
        Assert.False(t_Views[0].activeSelf);

        t_Popup.Use_Left();
        TestHelpers.Run(0.6f);
        // Two Left presses from view 1 go to 0 and then wrap to view 2, the last, with exactly one
        // view showing.
        t_Popup.Use_Left();
        TestHelpers.Run(0.6f);
        Assert.True(t_Views[2].activeSelf);
        Assert.Equal(1, t_Views.Count(v => v.activeSelf));
    }

    [Fact]
    public void S35_DoorCode_697956_OpensTheDoor_AndAWrongCodeClears()
    {
        TestHelpers.Reset();
        InGameScene.Build(35);
        List<UI2DSprite> t_Nums = Sprites(6);
        List<Sprite> t_Images = Images(10);
        GameObject t_Error = Go("ScreenError");
        S35_Popup_4 t_Popup = Popup<S35_Popup_4>(p => p.Set("m_ScreenNum", Go("ScreenNum", true)).Set("m_ScreenError", t_Error)
            .Set("m_ScreenOpen", Go("ScreenOpen")).Set("m_AnimationCurve", Curve()).Set("m_NumList", t_Nums).Set("m_NumImageList", t_Images)
            .Set("m_ScreenErrorList", Sprites(2, true)).Set("m_ScreenOpenList", Sprites(2, true)));
        Obj_Door t_Door = Door();
        Obj_Popup t_Opener = Open("Popup_Door", t_Popup, t_Door.gameObject);

        Type(t_Popup, "0");
        // The digit 0 is stored as 0 in m_NumCountList, but its sprite is image 9, the tenth of
        // the ten.
        Assert.Equal(0, TestHelpers.Get<List<int>>(t_Popup, "m_NumCountList")[0]);
        Assert.Same(t_Images[9], t_Nums[0].sprite2D);
        // The delete key clears that digit, so the six-digit wrong code that follows starts from
        // an empty entry.
        t_Popup.Touch_NumPad_Del();
        Type(t_Popup, "697955");
        // A wrong code shows the error screen at once, before any frames run; the 1.8 seconds then
        // hide it and every digit sprite.
        Assert.True(t_Error.activeSelf);
        TestHelpers.Run(1.8f);
        Assert.False(t_Error.activeSelf);
        Assert.DoesNotContain(t_Nums, n => n.gameObject.activeSelf);

        Type(t_Popup, "697956");
        // The 2.6 seconds cover the open sequence, after which the popup is closed, the opener's
        // collider is off and the door is open.
        TestHelpers.Run(2.6f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(ShownOpen(t_Door));
    }

    // ---- Stage 36 ----

    [Fact]
    public void S36_Tv_ShowsThePictureWithTheVideo()
    {
        TestHelpers.Reset();
        InGameScene.Build(36, "c3_s8_item_video");
        GameObject t_On = Go("Button_On"), t_Video = Go("Video"), t_NoSignal = Go("No_Signal"), t_Tv = Go("TV");
        S36_Popup_2 t_Popup = Popup<S36_Popup_2>(p => p.Set("m_Button_On", t_On).Set("m_Video", t_Video).Set("m_No_Signal", t_NoSignal).Set("m_TV", t_Tv));
        GameObject t_WorldNoSignal = Go("tv_nosignal"), t_WorldPicture = Go("tv_picture");
        InGameScene.GiveItem("c3_s8_item_video");
        Open("Popup_Tv2", t_Popup, t_WorldNoSignal, t_WorldPicture);

        // With no video selected, the power button shows no signal both in the popup and in the
        // room.
        t_Popup.Use_Button_On();
        Assert.True(t_NoSignal.activeSelf && t_WorldNoSignal.activeSelf);

        InGameScene.UseItem("c3_s8_item_video");
        // The video swaps no signal for the picture in both places.
        t_Popup.Use_Video();
        Assert.True(t_Tv.activeSelf && t_WorldPicture.activeSelf);
        Assert.False(t_NoSignal.activeSelf || t_WorldNoSignal.activeSelf);

        // Pressing power again turns off both the popup's TV and the room picture.
        t_Popup.Use_Button_On();
        Assert.False(t_Tv.activeSelf || t_WorldPicture.activeSelf);
    }

    [Fact]
    public void S36_BearDials_1573_OpenTheBear()
    {
        TestHelpers.Reset();
        InGameScene.Build(36);
        S36_Popup_3 t_Popup = Popup<S36_Popup_3>(p => p.Set("m_NumList", Sprites(4, true)).Set("m_NumImageList", Images(10)));
        GameObject t_Shown = Go("bear_open");
        Obj_Popup t_Opener = Open("Popup_Bear2", t_Popup, t_Shown);

        Dial(t_Popup, 0f, 1, 5, 7, 3);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_Shown.activeSelf);
    }

    [Fact]
    public void S36_Light_LightSetShowsTheDriver()
    {
        TestHelpers.Reset();
        InGameScene.Build(36, "c3_s8_item_light_set");
        Collider2D t_Area = Collider(true);
        GameObject t_LightOn = Go("Light_On"), t_Driver = Go("Driver");
        S36_Popup_4 t_Popup = Popup<S36_Popup_4>(p => p.Set("m_Light_Area_Collider", t_Area).Set("m_Light_On", t_LightOn).Set("m_Driver", t_Driver));
        InGameScene.GiveItem("c3_s8_item_light_set");
        Open("Popup_Light", t_Popup);

        // Without the light set selected, Use_Light_On leaves the driver hidden.
        t_Popup.Use_Light_On();
        Assert.False(t_Driver.activeSelf);
        InGameScene.UseItem("c3_s8_item_light_set");
        t_Popup.Use_Light_On();

        // With it selected, the light area collider is disabled and both the light and the driver
        // show.
        Assert.False(t_Area.enabled);
        Assert.True(t_LightOn.activeSelf && t_Driver.activeSelf);
    }

    [Fact]
    public void S36_Covers_EachOpensWithItsOwnDriverTip()
    {
        TestHelpers.Reset();
        InGameScene.Build(36, "c3_s8_item_botton_minus", "c3_s8_item_botton_plus");
        Collider2D t_MinusCover = Collider(false), t_PlusCover = Collider(false);
        GameObject t_MinusBattery = Go("Battery_1"), t_PlusBattery = Go("Battery_2");
        S36_Popup_5 t_Minus = Popup<S36_Popup_5>(p => p.Set("m_DriverArea", Go("DriverArea", true)).Set("m_Cover_Collider", t_MinusCover).Set("m_Battery", t_MinusBattery));
        S36_Popup_6 t_Plus = Popup<S36_Popup_6>(p => p.Set("m_DriverArea", Go("DriverArea", true)).Set("m_Cover_Collider", t_PlusCover).Set("m_Battery", t_PlusBattery));
        InGameScene.GiveItem("c3_s8_item_botton_minus");
        InGameScene.GiveItem("c3_s8_item_botton_plus");

        Obj_Popup t_MinusOpener = Opener("Popup_Cover1", t_Minus, -2), t_PlusOpener = Opener("Popup_Cover2", t_Plus, 2);

        InGameScene.UseItem("c3_s8_item_botton_minus");
        // The minus tip is selected while the plus cover is opened, and the driver leaves the plus
        // cover's collider disabled.
        Tap(t_PlusOpener);
        t_Plus.Use_Driver();
        Assert.False(t_PlusCover.enabled);
        t_Plus.Popup_Close();
        // Each popup is closed and given 0.5 seconds before the next opener is tapped.
        TestHelpers.Run(0.5f);

        Tap(t_MinusOpener);
        t_Minus.Use_Driver();
        // The minus tip enables the minus cover's collider, and opening the cover then shows its
        // battery.
        Assert.True(t_MinusCover.enabled);
        t_Minus.Open_Cover();
        Assert.True(t_MinusBattery.activeSelf);
        t_Minus.Popup_Close();
        TestHelpers.Run(0.5f);

        InGameScene.UseItem("c3_s8_item_botton_plus");
        Tap(t_PlusOpener);
        t_Plus.Use_Driver();
        t_Plus.Open_Cover();
        // With the plus tip, the plus cover opens, its object goes inactive and its battery shows.
        Assert.False(t_PlusCover.gameObject.activeSelf);
        Assert.True(t_PlusBattery.activeSelf);
    }

    [Fact]
    public void S36_Tree_ThreeBatteriesLightIt_TakingOneBackTurnsItOff()
    {
        TestHelpers.Reset();
        string[] t_Items = { "c3_s8_item_battery_1", "c3_s8_item_battery_2", "c3_s8_item_battery_3" };
        InGameScene.Build(36, t_Items);
        S36_Popup_7 t_Popup = Popup<S36_Popup_7>(p =>
        {
            // Each battery slot gets an Obj_Item and an enabled collider.
            for (int i = 1; i <= 3; i++) p.Set("m_Battery_" + i, Go("Battery_" + i).AddComponent<Obj_Item>()).Set("m_Battery_" + i + "_Collider", Collider(true));
        });
        GameObject t_Lights = Go("tree_lights");
        foreach (string t_Item in t_Items) InGameScene.GiveItem(t_Item);
        Open("Popup_Tree", t_Popup, t_Lights);

        // Batteries are placed one at a time, and the lights stay off until the third is in.
        for (int i = 1; i <= 3; i++)
        {
            Assert.False(t_Lights.activeSelf);
            InGameScene.UseItem("c3_s8_item_battery_" + i);
            Press(t_Popup, "Use_Battery_" + i);
        }
        Assert.True(t_Lights.activeSelf);

        // Taking battery 2 back turns the lights off and re-enables its collider so it can be
        // placed again.
        t_Popup.Get_Battery_2();
        Assert.False(t_Lights.activeSelf);
        Assert.True(TestHelpers.Get<Collider2D>(t_Popup, "m_Battery_2_Collider").enabled);
    }

    [Fact]
    public void S36_Panel_StarTipOpensTheCover_583271496_OpensTheDoor()
    {
        TestHelpers.Reset();
        InGameScene.Build(36, "c3_s8_item_botton_star1");
        List<UI2DSprite> t_Nums = Sprites(9);
        List<Sprite> t_Images = Images(10);
        Collider2D t_Cover = Collider(false);
        GameObject t_Password = Go("Password");
        S36_Popup_9 t_Popup = Popup<S36_Popup_9>(p => p.Set("m_ScreenNum", Go("ScreenNum", true)).Set("m_ScreenError", Go("ScreenError"))
            .Set("m_ScreenOpen", Go("ScreenOpen")).Set("m_DriverArea", Go("DriverArea", true)).Set("m_Cover_Collider", t_Cover).Set("m_Password", t_Password)
            .Set("m_AnimationCurve", Curve()).Set("m_NumList", t_Nums).Set("m_NumImageList", t_Images)
            .Set("m_ScreenErrorList", Sprites(1, true)).Set("m_ScreenOpenList", Sprites(1, true)));
        GameObject t_CoverWorld = Go("cover", true);
        Obj_Door t_Door = Door();
        InGameScene.GiveItem("c3_s8_item_botton_star1");
        // The star tip is selected before the popup opens, so the first Use_Driver already has it.
        InGameScene.UseItem("c3_s8_item_botton_star1");
        Open("Popup_Password", t_Popup, t_CoverWorld, t_Door.gameObject);

        t_Popup.Use_Driver();
        Assert.True(t_Cover.enabled);
        // Opening the cover shows the password pad and hides the cover in the room.
        t_Popup.Open_Cover();
        Assert.True(t_Password.activeSelf);
        Assert.False(t_CoverWorld.activeSelf);

        Type(t_Popup, "0");
        Assert.Equal(0, TestHelpers.Get<List<int>>(t_Popup, "m_NumCountList")[0]);
        Assert.Same(t_Images[9], t_Nums[0].sprite2D);
        t_Popup.Touch_NumPad_Del();
        // "583271469" swaps the last two digits of the code; after 1.8 seconds all nine digit
        // sprites are hidden.
        Type(t_Popup, "583271469");
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Nums, n => n.gameObject.activeSelf);

        Type(t_Popup, "583271496");
        // The right code and 2.6 seconds of frames close the popup and show the door open.
        TestHelpers.Run(2.6f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.True(ShownOpen(t_Door));
    }
}
