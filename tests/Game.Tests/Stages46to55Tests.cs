/*
 * Tests build a stage's scene through InGameScene, give it items and open one popup by tapping a
 * placed Obj_Popup. They then drive the popup by calling its handlers directly or through
 * SendMessage. TestHelpers.Run moves time forward so delayed steps happen before the asserts.
 * Results are read from the opener's affected objects as a '1'/'0' string (Slots), from item
 * checks through Has, and from private fields read with TestHelpers.Get. Open sets the shared
 * m_Opener that Slots and HiddenClearDoor read, and m_Gets must be assigned before Open because
 * Open passes it to the stage build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static InGameScene;

/// <summary>The puzzles of stages 46 to 55, each opened and solved as the player does it.</summary>
public class Stages46to55Tests
{
    /// <summary>
    /// Set by each Open call. Slots, HiddenClearDoor and the taps that reopen a popup all read it,
    /// so they only work after Open has run in the same test.
    /// </summary>
    private Obj_Popup m_Opener;

    // Items the puzzle gives, known to the stage's item data but not held at the start.
    private string[] m_Gets = new string[0];

    // ---------------------------------------------------------------- stage 46

    [Fact]
    public void S46_Stars_MoveTheDieFloor_TheFourthEndsTheGame()
    {
        // This test builds its scene by hand instead of calling Open, so it resets and builds
        // stage 46 itself.
        TestHelpers.Reset();
        InGameScene.Build(46);
        // Four floors, with only the first shown; each tap on the star should move the shown floor
        // on by one.
        List<GameObject> floors = Objs(4);
        floors[0].SetActive(true);
        S46_DieFloor floor = TestHelpers.Make<S46_DieFloor>("DieFloor", f => f.Set("m_DieFloorList", floors));
        // The game-over object uses InGameScene.Clear as its clear popup; the end of the test
        // checks that popup after time has run.
        InGame_GameOver over = TestHelpers.Make<InGame_GameOver>("GameOver", g => g.Set("m_GameOverObj", Obj()).Set("m_BlackBG", Sprites(1)[0])
            .Set("m_GameOverBG", Sprites(1)[0]).Set("m_GameOverTitle", Sprites(1)[0]).Set("m_TitleSpriteList", Images(2)).Set("m_Popup_Clear", InGameScene.Clear));
        // The star has index 1, so each tap is expected to fire the Animator trigger "_Star_1".
        S46_Star star = InGameScene.Place<S46_Star>("Star_1", 1, 1, s => { s.gameObject.AddComponent<Animator>(); s.Set("m_Index", 1).Set("m_S46_DieFloor", floor); });

        // Three taps move the shown floor 0→1, 1→2 and 2→3. Each step checks that the new floor is
        // on and the one before it is off. AniEnd is called after each tap, in place of the
        // animation's end.
        for (int i = 1; i <= 3; i++)
        {
            InGameScene.Tap(star.gameObject);
            Assert.True(floors[i].activeSelf && !floors[i - 1].activeSelf);
            Assert.Equal("_Star_1", star.GetComponent<Animator>().Triggers.Last());
            star.AniEnd();
        }
        // Floor 3 is the last in the list, so the fourth tap shows the game-over object and blocks
        // touch. After 5 seconds the clear popup is active.
        InGameScene.Tap(star.gameObject);
        Assert.True(TestHelpers.Get<GameObject>(over, "m_GameOverObj").activeSelf);
        Assert.True(InGameScene.Touch.IsNoTouch);
        TestHelpers.Run(5f);
        Assert.True(InGameScene.Clear.gameObject.activeSelf);
    }

    [Fact]
    public void S46_Popup5_Dials815_OpenTheDoor()
    {
        // The empty slot string leaves affectedObjs empty, so the door added below becomes its
        // only entry. The three number lists hold 12, 5 and 9 objects.
        S46_Popup_5 p = Open<S46_Popup_5>(46, "Popup_Password", "", x => x.Set("m_ScreenOpen", Obj())
            .Set("m_Num_1_List", Objs(12)).Set("m_Num_2_List", Objs(5)).Set("m_Num_3_List", Objs(9)));
        Obj_Door door = InGameScene.Door("Door_Room1", 1, 3, 0, 1, d => d.Set("m_isPuzzleLock", true));
        // The door is added to the opener's affected objects after Open, because Open creates
        // m_Opener.
        TestHelpers.Get<List<GameObject>>(m_Opener, "affectedObjs").Add(door.gameObject);

        // Taps Touch_NumPad_1 eight times, _2 once and _3 five times.
        Dials(p, 8, 1, 5);
        Assert.True(TestHelpers.Get<GameObject>(p, "m_ScreenOpen").activeSelf);
        // After 1.5 seconds the door's first child is shown and the popup has closed itself.
        TestHelpers.Run(1.5f);
        Assert.True(door.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(p.gameObject.activeSelf);
    }

    // ---------------------------------------------------------------- stage 47

    [Fact]
    public void S47_Popup3_Battery()
    {
        // The battery is the only item given, so it is the item in use. Using it shows the single
        // slot and removes the battery from the inventory.
        S47_Popup_3 p = Open<S47_Popup_3>(47, "Popup_battery", "0", x => x.Set("m_Battery", Obj()), "c4_s11_item_battery");
        p.Use_Item();
        Assert.Equal("1", Slots());
        Assert.False(Has("c4_s11_item_battery"));
    }

    [Fact]
    public void S47_Popup4_Driver_Cover_Gear()
    {
        // Slots "1100" start with the first two shown. The driver is the first item, so it is the
        // item in use when the popup opens.
        S47_Popup_4 p = Open<S47_Popup_4>(47, "Popup_Gear", "1100", x => x.Set("m_DriverArea", Obj("Driver", true))
            .Set("m_Cover_Collider", Obj("Cover", true).AddComponent<BoxCollider2D>()).Set("m_CoverOpen", Obj()).Set("m_Gear", Obj()),
            "c4_s11_item_driver", "c4_s11_item_gear_2");
        // Traced slots: Use_Driver hides slot 0 ("0100"), and Open_Cover swaps slot 1 for slot 2
        // ("0010").
        p.Use_Driver();
        Assert.Equal("0100", Slots());
        p.Open_Cover();
        Assert.Equal("0010", Slots());
        // The gear has to become the item in use before Use_Gear. It then shows slot 3 ("0011")
        // and uses up the gear, while the driver stays held.
        InGameScene.UseItem("c4_s11_item_gear_2");
        p.Use_Gear();
        Assert.Equal("0011", Slots());
        Assert.True(Has("c4_s11_item_driver") && !Has("c4_s11_item_gear_2"));
    }

    [Fact]
    public void S47_Popup5_6539Enter_StartsTheMachine_AWrongCodeCloses()
    {
        // The gear and battery objects start shown, so the machine's parts are already in place
        // when the code is tried.
        S47_Popup_5 p = Open<S47_Popup_5>(47, "Popup_Password", "00", x => Numbers(x, 4).Set("m_Gear", Obj("Gear", true)).Set("m_Battery", Obj("Battery", true))
            .Set("m_ScreenError", Obj()).Set("m_ScreenOpen", Obj()));
        // Slot 0 of the opener gets a disabled Animator, so enabling it later shows that the
        // machine started.
        Animator machine = TestHelpers.Get<List<GameObject>>(m_Opener, "affectedObjs")[0].AddComponent<Animator>();
        machine.enabled = false;

        // The code 1234 is wrong. After 1.5 seconds slot 1 is shown ("01") and the popup has
        // closed.
        Press(p, "Touch_NumPad_1 Touch_NumPad_2 Touch_NumPad_3 Touch_NumPad_4 Touch_NumPad_Enter");
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
        Assert.False(p.gameObject.activeSelf);

        // Tapping the opener again reopens the popup, and the error screen is hidden once more.
        InGameScene.Tap(m_Opener.gameObject);
        Assert.False(TestHelpers.Get<GameObject>(p, "m_ScreenError").activeSelf);
        // The code 6539 followed by Enter enables the machine's Animator and closes the popup.
        Press(p, "Touch_NumPad_6 Touch_NumPad_5 Touch_NumPad_3 Touch_NumPad_9 Touch_NumPad_Enter");
        TestHelpers.Run(1.5f);
        Assert.True(machine.enabled);
        Assert.False(p.gameObject.activeSelf);
    }

    // ---------------------------------------------------------------- stage 48

    [Fact]
    public void S48_Popup1_Nail()
    {
        // No fields need filling, so the fill is null. The nail turns "10" into "01" after 1.5
        // seconds and closes the popup.
        S48_Popup_1 p = Open<S48_Popup_1>(48, "Popup_jewelbox", "10", null, "c5_s1_item_nail");
        p.Use_Item();
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
        Assert.False(p.gameObject.activeSelf);
    }

    [Fact]
    public void S48_Popup2_Melody_AWrongKeyStartsOver()
    {
        // Re straight after Do is a wrong key, so m_Index returns to 0. The full melody Do La Pa
        // Re Pa Do then shows the slot and disables the opener's collider.
        S48_Popup_2 p = Open<S48_Popup_2>(48, "Popup_piano_2", "0", x => x.Set("m_Open", Obj()));
        Press(p, "Use_Piano_Do Use_Piano_Re");
        Assert.Equal(0, TestHelpers.Get<int>(p, "m_Index"));
        Press(p, "Use_Piano_Do Use_Piano_La Use_Piano_Pa Use_Piano_Re Use_Piano_Pa Use_Piano_Do");
        TestHelpers.Run(1.5f);
        Assert.Equal("1", Slots());
        Assert.False(m_Opener.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void S48_Popup3_Ring_SwapTheSides()
    {
        // The popup type is inferred from Ring's Action<S48_Popup_3>.
        S48_Popup_3 p = Open(48, "Popup_Puzzle", "100", Ring(), "c5_s1_item_ring");
        p.Use_Item();
        // The left pieces start at x = -174, -115.5 and -57, and the right pieces at 60, 118.5 and
        // 177. After these fifteen moves the two sides have swapped.
        Press(p, "Use_Left_3 Use_Right_1 Use_Right_2 Use_Left_3 Use_Left_2 Use_Left_1 Use_Right_1 Use_Right_2 Use_Right_3 Use_Left_3 Use_Left_2 Use_Left_1 Use_Right_2 Use_Right_3 Use_Left_1");
        TestHelpers.Run(1.5f);
        Assert.Equal("011", Slots());
        // Right piece 0 now sits at -174, the first left start, and left piece 2 sits at 177, the
        // last right start.
        Assert.Equal(new Vector3(-174f, -165f, 0f), TestHelpers.Get<List<Transform>>(p, "m_RightList")[0].localPosition);
        Assert.Equal(new Vector3(177f, -165f, 0f), TestHelpers.Get<List<Transform>>(p, "m_LeftList")[2].localPosition);
    }

    // ---------------------------------------------------------------- stage 49

    [Fact]
    public void S49_Popup1_Helmet()
    {
        // The fire starts shown, and using the helmet hides the single slot.
        S49_Popup_1 p = Open<S49_Popup_1>(49, "Popup_fireplace1", "1", x => x.Set("m_Fire", Obj("Fire", true)), "c5_s2_item_helmet2");
        p.Use_Item();
        Assert.Equal("0", Slots());
    }

    [Fact]
    public void S49_Popup3_Dials3795()
    {
        S49_Popup_3 p = Open<S49_Popup_3>(49, "Popup_Box", "10", x => Numbers(x, 4));
        // Taps dial 1 three times, dial 2 seven, dial 3 nine and dial 4 five.
        Dials(p, 3, 7, 9, 5);
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
    }

    [Fact]
    public void S49_Popup4_Pendant_WheelsMakeTheRedPlus()
    {
        // The hidden clear door becomes slot 2, so Use_Item turns "10" plus the door's "0" into
        // "010".
        S49_Popup_4 p = Open(49, "Popup_DoorPuzzle", "10", Pendant(), "c5_s2_item_pendant");
        Obj_Door door = HiddenClearDoor();
        p.Use_Item();
        Assert.Equal("010", Slots());
        // Each Set_Wheel_n is followed by its Wheel_n_End, in place of the wheel animation's end.
        // After the twelve turns and 1.5 seconds, slot 2 (the door) is shown, the door is open and
        // the opener is hidden.
        foreach (int w in new[] { 1, 1, 1, 3, 4, 3, 2, 1, 2, 4, 2, 4 })
        {
            p.SendMessage("Set_Wheel_" + w);
            p.SendMessage("Wheel_" + w + "_End");
        }
        TestHelpers.Run(1.5f);
        Assert.Equal("011", Slots());
        Assert.True(TestHelpers.Get<bool>(door, "m_isOpen"));
        Assert.False(m_Opener.gameObject.activeSelf);
    }

    // ---------------------------------------------------------------- stage 50

    [Fact]
    public void S50_Popup1_PicksUpTheScissors()
    {
        // The scissors are listed in m_Gets and not given, so the stage data knows them while the
        // player starts without them.
        m_Gets = new[] { "c5_s3_item_scissors_1" };
        S50_Popup_1 p = Open<S50_Popup_1>(50, "Popup_eagle1", "1", x => x.Set("m_Scissors", Obj("Scissors", true)));
        p.Use_Item();
        Assert.Equal("0", Slots());
        Assert.True(Has("c5_s3_item_scissors_1"));
    }

    [Fact]
    public void S50_Popup2_Scissors_ThenTheHeart()
    {
        // The heart is only in the stage data, and the scissors are the item in use. Using them
        // swaps the slots to "01", then Get_Item hands over the heart.
        m_Gets = new[] { "c5_s3_item_heart_1" };
        S50_Popup_2 p = Open<S50_Popup_2>(50, "Popup_mannequin", "10", x => x.Set("m_mannequin2", Obj("M2", true)).Set("m_mannequin3", Obj()).Set("m_Heart", Obj("Heart", true)),
            "c5_s3_item_scissors_0");
        p.Use_Item();
        Assert.Equal("01", Slots());
        p.Get_Item();
        Assert.True(Has("c5_s3_item_heart_1"));
    }

    [Fact]
    public void S50_Popup3_ThreeTaps_ThenTheKey()
    {
        m_Gets = new[] { "c5_s4_item_key" };
        // Only the first pillar starts shown; m_pillar2 to m_pillar4 and the key start hidden.
        S50_Popup_3 p = Open<S50_Popup_3>(50, "Popup_pillar", "0", x => x.Set("m_pillar1", Obj("P1", true)).Set("m_pillar2", Obj()).Set("m_pillar3", Obj())
            .Set("m_pillar4", Obj()).Set("m_Key", Obj()));
        // The first two uses leave the slot hidden, the third shows it, and the fourth gives the
        // key.
        Press(p, "Use_Item Use_Item");
        Assert.Equal("0", Slots());
        p.Use_Item();
        Assert.Equal("1", Slots());
        p.Use_Item();
        Assert.True(Has("c5_s4_item_key"));
    }

    [Fact]
    public void S50_Popup4_Mask()
    {
        // The mask is used up, and the single slot becomes shown.
        S50_Popup_4 p = Open<S50_Popup_4>(50, "Popup_Window", "0", x => x.Set("m_Window", Obj()), "c5_s3_item_mask_0");
        p.Use_Item();
        Assert.Equal("1", Slots());
        Assert.False(Has("c5_s3_item_mask_0"));
    }

    [Fact]
    public void S50_Popup6_Dials7304()
    {
        S50_Popup_6 p = Open<S50_Popup_6>(50, "Popup_Box", "10", x => Numbers(x, 4));
        // The 0 for dial 3 means that dial gets no taps at all.
        Dials(p, 7, 3, 0, 4);
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
        Assert.False(m_Opener.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void S50_Popup7_Wand_AllSwitchesRed()
    {
        // Using the wand turns "000" into "100". The seven Set_Button_row_col presses then finish
        // the puzzle, and after 1.5 seconds the slots read "011".
        S50_Popup_7 p = Open(50, "Popup_DoorPuzzle", "000", Wand(), "c5_s3_item_wand_3");
        p.Use_Item();
        Assert.Equal("100", Slots());
        Press(p, "Set_Button_1_2 Set_Button_1_3 Set_Button_2_4 Set_Button_3_1 Set_Button_3_3 Set_Button_4_1 Set_Button_4_2");
        TestHelpers.Run(1.5f);
        Assert.Equal("011", Slots());
    }

    // ---------------------------------------------------------------- stage 51

    [Fact]
    public void S51_Popup3_Lines514253_AWrongLineStartsOver()
    {
        // The harp gets five line sprites and four line images.
        S51_Popup_3 p = Open<S51_Popup_3>(51, "Popup_Harp", "10", x => x.Set("m_LineList", Sprites(5)).Set("m_LineSpriteList", Images(4)));
        Press(p, "Set_Line_5 Set_Line_2");
        Assert.Equal(0, TestHelpers.Get<int>(p, "m_NumCountIndex"));
        Press(p, "Set_Line_5 Set_Line_1 Set_Line_4 Set_Line_2 Set_Line_5 Set_Line_3");
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
    }

    [Fact]
    public void S51_Popup4_Key()
    {
        // The key needs no fields. Using it shows the slot after 1.5 seconds and closes the popup.
        S51_Popup_4 p = Open<S51_Popup_4>(51, "Popup_draw2", "0", null, "c5_s4_item_key");
        p.Use_Item();
        TestHelpers.Run(1.5f);
        Assert.Equal("1", Slots());
        Assert.False(p.gameObject.activeSelf);
    }

    [Fact]
    public void S51_Popup5_Dials05701032()
    {
        // Eight dials. The zeros in 05701032 give those dials no taps.
        S51_Popup_5 p = Open<S51_Popup_5>(51, "Popup_box1", "10", x => Numbers(x, 8));
        Dials(p, 0, 5, 7, 0, 1, 0, 3, 2);
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
    }

    [Fact]
    public void S51_Popup6_Sword_AllLightsOn_OutOfMovesResets()
    {
        // m_CountObjList holds ten move markers.
        S51_Popup_6 p = Open(51, "Popup_DoorPuzzle", "000", Sword(), "c5_s4_item_s_sword");
        p.Use_Item();
        // Ten presses of the same button use up every move. Button [0][2] is off straight after
        // the tenth press and back on after 1.5 seconds, which shows the board was reset.
        Press(p, string.Join(" ", Enumerable.Repeat("Set_Button_1_1", 10)));
        Assert.False(TestHelpers.Get<List<List<GameObject>>>(p, "m_ButtonList")[0][2].activeSelf);
        TestHelpers.Run(1.5f);
        Assert.True(TestHelpers.Get<List<List<GameObject>>>(p, "m_ButtonList")[0][2].activeSelf);
        // Nine presses from the reset board finish the puzzle, giving "011".
        Press(p, "Set_Button_2_1 Set_Button_2_2 Set_Button_2_4 Set_Button_3_3 Set_Button_4_4 Set_Button_4_5 Set_Button_5_2 Set_Button_5_3 Set_Button_5_5");
        TestHelpers.Run(1.5f);
        Assert.Equal("011", Slots());
    }

    // ---------------------------------------------------------------- stage 52

    [Fact]
    public void S52_Popup2_Dials6479()
    {
        S52_Popup_2 p = Open<S52_Popup_2>(52, "Popup_drawer", "10", x => Numbers(x, 4));
        // Taps dial 1 six times, dial 2 four, dial 3 seven and dial 4 nine.
        Dials(p, 6, 4, 7, 9);
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
    }

    [Fact]
    public void S52_Popup3_Woods_AquAriLibTau_APieceTakenBackReturns()
    {
        // Gem is the first wood, so it is the piece in use when the popup opens.
        string[] woods = { "c5_s5_item_wood_Gem", "c5_s5_item_wood_Aqu", "c5_s5_item_wood_Ari", "c5_s5_item_wood_Lib", "c5_s5_item_wood_Tau" };
        S52_Popup_3 p = Open<S52_Popup_3>(52, "Popup_Box", "10", x =>
        {
            for (int i = 1; i <= 4; i++)
            {
                GameObject box = Obj("Box_" + i);
                box.AddComponent<UI2DSprite>();
                x.Set("m_Box_" + i, box.AddComponent<Obj_Item>()).Set("m_Box_" + i + "_Collider", box.AddComponent<BoxCollider2D>());
            }
            x.Set("m_BoxSpriteList", Images(8));
        }, woods);
        // Gem goes into box 1 and is taken straight back out; after 1.5 seconds it is held again.
        p.Use_Box_1();
        p.Get_Box_1();
        TestHelpers.Run(1.5f);
        Assert.True(Has(woods[0]));
        // Each box i then gets woods[i] in turn: Aqu in 1, Ari in 2, Lib in 3, Tau in 4.
        for (int i = 1; i <= 4; i++)
        {
            InGameScene.UseItem(woods[i]);
            p.SendMessage("Use_Box_" + i);
        }
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
    }

    [Fact]
    public void S52_Popup5_Book()
    {
        // Using the book shows both slots after 1.5 seconds ("00" to "11").
        S52_Popup_5 p = Open<S52_Popup_5>(52, "Popup_Bookcase", "00", x => x.Set("m_Book", Obj()), "c5_s5_item_book");
        p.Use_Item();
        TestHelpers.Run(1.5f);
        Assert.Equal("11", Slots());
    }

    [Fact]
    public void S52_Popup6_Reopened_RowsAndColumnsSortTheBlocks()
    {
        // No item is needed for this puzzle. One Down_3 press is made, then the popup is closed
        // and reopened, so the moves below run on the reopened state.
        S52_Popup_6 p = Open(52, "Popup_DoorPuzzle", "00", Blocks());
        p.Set_Button_Down_3();
        p.Popup_Close();
        TestHelpers.Run(0.5f);
        InGameScene.Tap(m_Opener.gameObject);
        // Down_3 and Down_4 are pressed apart from their own repeats, so a row whose list turns the other way fails.
        foreach (string m in "U1 U4 D4 U2 D2 D2 U3 D3 U4 U1 D3 U3 D2 U3 D3 U2".Split(' '))
            p.SendMessage((m[0] == 'U' ? "Set_Button_Up_" : "Set_Button_Down_") + m[1]);
        // After the moves every slot i holds block i, for all sixteen slots.
        List<Transform> slots = TestHelpers.Get<List<Transform>>(p, "m_PuzzleList_1"), blocks = TestHelpers.Get<List<Transform>>(p, "m_PuzzleBlock");
        Assert.All(Enumerable.Range(0, 16), i => Assert.Same(blocks[i], slots[i].GetChild(0)));
        TestHelpers.Run(1.5f);
        Assert.Equal("11", Slots());
    }

    // ---------------------------------------------------------------- stage 53

    [Fact]
    public void S53_Popup2_Dials2035()
    {
        S53_Popup_2 p = Open<S53_Popup_2>(53, "Popup_Box", "10", x => Numbers(x, 4));
        // Dial 2 gets no taps; dials 1, 3 and 4 get two, three and five.
        Dials(p, 2, 0, 3, 5);
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
    }

    [Fact]
    public void S53_Popup3_LitOven_HeatsTheBeaker()
    {
        S53_Popup_3 p = Open<S53_Popup_3>(53, "Popup_Oven", "10", x =>
        {
            Obj("Fire", true);
            x.Set("m_OvenOn", Obj()).Set("m_CoverClose", Obj("Close", true)).Set("m_CoverOpen", Obj()).Set("m_Beaker_Area", Obj().AddComponent<BoxCollider2D>())
                .Set("m_Fire", Sprites(1)[0]).Set("m_AnimationCurve", AnimationCurve.Linear(0, 0, 1, 1)).Set("m_BeakerOffList", Beakers()).Set("m_BeakerOnList", Beakers());
        }, "c5_s6_item_beaker1_moon2");
        // Only the first beaker of each list is checked: the unheated one and the heated one.
        GameObject off = TestHelpers.Get<List<Obj_Item>>(p, "m_BeakerOffList")[0].gameObject, on = TestHelpers.Get<List<Obj_Item>>(p, "m_BeakerOnList")[0].gameObject;
        // Traced slots: opening the cover gives "01", and placing the beaker shows the unheated
        // beaker. Closing the cover gives "10". After 2 seconds the heated beaker is shown and the
        // unheated one hidden.
        p.Set_Cover_Open();
        Assert.Equal("01", Slots());
        p.Set_Beaker();
        Assert.True(off.activeSelf);
        p.Set_Cover_Close();
        Assert.Equal("10", Slots());
        TestHelpers.Run(2f);
        Assert.True(on.activeSelf && !off.activeSelf);
    }

    [Fact]
    public void S53_Popup4_SunMoonTree_InOrder()
    {
        // The empty slot string means only the pot list is checked.
        S53_Popup_4 p = Open<S53_Popup_4>(53, "Popup_Pot", "", x => x.Set("_collider2d", Obj().AddComponent<BoxCollider2D>()).Set("m_PotList", Objs(3)),
            "c5_s6_item_beaker1_moon3", "c5_s6_item_beaker1_sun3", "c5_s6_item_beaker1_tree3");
        List<GameObject> pots = TestHelpers.Get<List<GameObject>>(p, "m_PotList");
        // The moon beaker, first in the list, is the item in use. Using it first shows no pot.
        p.Use_Item();
        Assert.False(pots.Any(o => o.activeSelf));
        // Sun, then moon, then tree are used in turn. After that the third pot is shown and the
        // second hidden.
        foreach (string item in new[] { "c5_s6_item_beaker1_sun3", "c5_s6_item_beaker1_moon3", "c5_s6_item_beaker1_tree3" })
        {
            InGameScene.UseItem(item);
            p.Use_Item();
        }
        Assert.True(pots[2].activeSelf && !pots[1].activeSelf);
    }

    [Fact]
    public void S53_Popup5_MoonAndSun_OpenTheCover_AWrongPairCloses()
    {
        // The moon beaker is in use at the start. It goes left and the tree goes right, a wrong
        // pair, so the popup closes after 1.5 seconds.
        S53_Popup_5 p = Open<S53_Popup_5>(53, "Popup_Cow", "101", x => x.Set("m_Close", Obj("Close", true)).Set("m_Open", Obj()).Set("m_Pot_Left_List", Pots())
            .Set("m_Pot_Right_List", Pots()).Set("m_AnimationCurve", AnimationCurve.Linear(0, 0, 1, 1)), "c5_s6_item_beaker1_moon3", "c5_s6_item_beaker1_sun3", "c5_s6_item_beaker1_tree3");
        p.Use_Left_Item();
        InGameScene.UseItem("c5_s6_item_beaker1_tree3");
        p.Use_Right_Item();
        TestHelpers.Run(1.5f);
        Assert.False(p.gameObject.activeSelf);

        // After reopening, moon goes right and sun goes left. After 3 seconds the slots read
        // "011", and Get_Item then hides the last one ("010").
        InGameScene.Tap(m_Opener.gameObject);
        InGameScene.UseItem("c5_s6_item_beaker1_moon3");
        p.Use_Right_Item();
        InGameScene.UseItem("c5_s6_item_beaker1_sun3");
        p.Use_Left_Item();
        TestHelpers.Run(3f);
        Assert.Equal("011", Slots());
        p.Get_Item();
        Assert.Equal("010", Slots());
    }

    [Fact]
    public void S53_Popup6_Gold_ThenTheIronPlate()
    {
        // Gold is the item in use at the start.
        S53_Popup_6 p = Open<S53_Popup_6>(53, "Popup_ironmold", "00", x => x.Set("m_Gold", Obj()).Set("m_Cover", Obj()).Set("m_Collider2D", Obj().AddComponent<BoxCollider2D>()),
            "c5_s6_item_beaker2_gold", "c5_s6_item_ironplate");
        // Traced slots: the gold gives "10", the iron plate then gives "01", and Get_Item hides
        // the last one ("00").
        p.Use_Item();
        Assert.Equal("10", Slots());
        InGameScene.UseItem("c5_s6_item_ironplate");
        p.Use_Item();
        Assert.Equal("01", Slots());
        p.Get_Item();
        Assert.Equal("00", Slots());
    }

    [Fact]
    public void S53_Popup7_Coin_TurnEveryTileBack()
    {
        // Using the coin hides the first slot ("100" to "000").
        S53_Popup_7 p = Open(53, "Popup_doorPuzzle", "100", Tiles(), "c5_s6_item_coin");
        p.Use_Item();
        Assert.Equal("000", Slots());
        // The turn list is read after Use_Item. Tile i is pressed 4 - turns[i] times, and a tile
        // with turn 0 is not pressed. For example turns[7] = 1 means three presses of
        // Set_Button_2_2, since 7/6+1 = 2 and 7%6+1 = 2.
        List<int> turns = TestHelpers.Get<List<int>>(p, "m_Button_Rotation_IndexList");
        for (int i = 0; i < 36; i++)
            for (int n = turns[i]; n > 0 && n < 4; n++) p.SendMessage("Set_Button_" + (i / 6 + 1) + "_" + (i % 6 + 1));
        // After 1.5 seconds the slots read "011".
        TestHelpers.Run(1.5f);
        Assert.Equal("011", Slots());
    }

    // ---------------------------------------------------------------- stage 54

    [Fact]
    public void S54_Popup1_Trowel_ShowsTheItem()
    {
        // Using the trowel shows the item and hides the second flowerpot.
        S54_Popup_1 p = Open<S54_Popup_1>(54, "Popup_flowerpot", "", x => x.Set("m_flowerpot_2", Obj("Pot", true)).Set("m_Item", Obj()).Set("m_Collider2d", Obj().AddComponent<BoxCollider2D>()),
            "c6_s1_item_trowel");
        p.Use_Item();
        Assert.True(TestHelpers.Get<GameObject>(p, "m_Item").activeSelf);
        Assert.False(TestHelpers.Get<GameObject>(p, "m_flowerpot_2").activeSelf);
    }

    [Fact]
    public void S54_Popup2_Lever_OnAndOff()
    {
        // Three uses of the lever give "110", then "010", then "101", so each use changes the
        // slots in a different way.
        S54_Popup_2 p = Open<S54_Popup_2>(54, "Popup_lever", "010", x => x.Set("m_LeverOff", Obj()).Set("m_LeverOn", Obj()), "c6_s1_item_lever");
        p.Use_Item();
        Assert.Equal("110", Slots());
        p.Use_Item();
        Assert.Equal("010", Slots());
        p.Use_Item();
        Assert.Equal("101", Slots());
    }

    [Fact]
    public void S54_Popup4_Dials5286_OpenTheCover()
    {
        S54_Popup_4 p = Open<S54_Popup_4>(54, "Popup_TableOn_Box", "10", x => Numbers(x, 4).Set("m_Cover", Obj("Cover", true)).Set("m_CoverOpen", Obj()));
        // After 1.5 seconds the slots read "01" and the open cover is shown.
        Dials(p, 5, 2, 8, 6);
        TestHelpers.Run(1.5f);
        Assert.Equal("01", Slots());
        Assert.True(TestHelpers.Get<GameObject>(p, "m_CoverOpen").activeSelf);
    }

    // ---------------------------------------------------------------- stage 55

    [Fact]
    public void S55_Popup2_PotOnTheBurner_CooksTheFish()
    {
        m_Gets = new[] { "c6_s2_item_fish1_3" };
        // The fish is only in the stage data. The pot is in use, and the sink starts with its
        // switch off and the first fish shown.
        S55_Popup_2 p = Open<S55_Popup_2>(55, "Popup_Sink", "0010", x => x.Set("m_SwitchOff", Obj("Off", true)).Set("m_SwitchOn", Obj())
            .Set("m_ItemArea", Obj().AddComponent<BoxCollider2D>()).Set("m_Fire", Sprites(1)[0]).Set("m_Pot", Obj()).Set("m_PotOn", Obj().AddComponent<Animator>())
            .Set("m_Fish_1", Obj("Fish1", true).AddComponent<Animator>()).Set("m_Fish_2", Obj().AddComponent<Animator>()).Set("m_Fish_3", Obj().AddComponent<Animator>())
            .Set("m_Water", Obj()).Set("m_AnimationCurve", AnimationCurve.Linear(0, 0, 1, 1)).Set("m_AnimationCurve2", AnimationCurve.Linear(0, 0, 1, 1)), "c6_s2_item_pot1_2");
        // Traced slots: the pot gives "0110" and switching on gives "1110". After 5 seconds they
        // read "1101", and Get_Item hands over the cooked fish.
        p.Use_Item();
        Assert.Equal("0110", Slots());
        p.Switch_On();
        Assert.Equal("1110", Slots());
        TestHelpers.Run(5f);
        Assert.Equal("1101", Slots());
        p.Get_Item();
        Assert.True(Has("c6_s2_item_fish1_3"));
    }

    // ---------------------------------------------------------------- god hand, stages 48 to 53

    [Fact]
    public void GodHand_SolvesEachPuzzle()
    {
        // Each puzzle is opened in a fresh scene and solved by the god hand without any player
        // moves.
        Solve(Open(48, "Popup_Puzzle", "100", Ring(), "c5_s1_item_ring"), "011");
        // The door is added after Open, because Open replaces m_Opener.
        S49_Popup_4 p49 = Open(49, "Popup_DoorPuzzle", "10", Pendant(), "c5_s2_item_pendant");
        HiddenClearDoor();
        Solve(p49, "011");
        Solve(Open(50, "Popup_DoorPuzzle", "000", Wand(), "c5_s3_item_wand_3"), "011");
        Solve(Open(51, "Popup_DoorPuzzle", "000", Sword(), "c5_s4_item_s_sword"), "011");
        Solve(Open(52, "Popup_DoorPuzzle", "00", Blocks()), "11");
        Solve(Open(53, "Popup_doorPuzzle", "100", Tiles(), "c5_s6_item_coin"), "011");
    }

    // Uses the held item if any, then the menu's god hand on the open popup, confirmed with Yes.
    private void Solve(UI_Popup_Base _p, string _slots)
    {
        // DontRequireReceiver lets popups without a Use_Item handler, such as stage 52's block
        // puzzle, go through without a Unity error.
        _p.SendMessage("Use_Item", SendMessageOptions.DontRequireReceiver);
        // The popup is tagged PuzzlePopup before the menu's god hand is shown.
        _p.gameObject.tag = "PuzzlePopup";
        InGameScene.Menu.Show_GodHandPopup();
        InGameScene.Menu.m_HintAskPopupController.Set_Yes();
        TestHelpers.Run(1.5f);
        Assert.Equal(_slots, Slots());
        Assert.True(_p.Get_IsSuccess());
    }

    // ---------------------------------------------------------------- fills of the larger popups

    private static Action<S48_Popup_3> Ring()
    {
        // The two sets of three pieces start at x = -174 and x = 60.
        return x => x.Set("m_ButtonOff", Obj("Off", true)).Set("m_Ring_1", Obj()).Set("m_ButtonOn", Obj()).Set("m_Ring_2", Obj()).Set("m_GodHand", Obj())
            .Set("m_LeftList", Pieces(-174f)).Set("m_RightList", Pieces(60f));
    }

    // Three pieces one slot (58.5) apart from _x, where the scene lays them out.
    private static List<Transform> Pieces(float _x)
    {
        // With _x = -174 the pieces sit at -174, -115.5 and -57, all at y = -165.
        return Objs(3).Select((o, i) => { o.transform.localPosition = new Vector3(_x + 58.5f * i, -165f, 0f); return o.transform; }).ToList();
    }

    private static Action<S49_Popup_4> Pendant()
    {
        // Images(1)[0] and Images(2)[1] come from separate calls, so the red and blue images are
        // different objects. There are 25 gems.
        return x => x.Set("m_pendant", Obj()).Set("m_Cover", Obj("Cover", true)).Set("m_CoverOpen", Obj()).Set("m_GemListObj", Obj()).Set("m_Red_Sprite", Images(1)[0])
            .Set("m_Blue_Sprite", Images(2)[1]).Set("m_WheelAni", Obj().AddComponent<Animator>()).Set("m_GodHand", Obj()).Set("m_GemList", Sprites(25));
    }

    private static Action<S50_Popup_7> Wand()
    {
        return x =>
        {
            x.Set("m_pendant", Obj()).Set("m_Cover", Obj("Cover", true)).Set("m_ButtonListObj", Obj()).Set("m_GodHand", Obj()).Set("m_Red_Sprite", Images(1)[0]).Set("m_Blue_Sprite", Images(2)[1]);
            // Four button rows of four sprites each, in fields m_ButtonList_1 to m_ButtonList_4.
            for (int i = 1; i <= 4; i++) x.Set("m_ButtonList_" + i, Sprites(4));
        };
    }

    private static Action<S51_Popup_6> Sword()
    {
        return x =>
        {
            x.Set("m_pendant", Obj()).Set("m_pendantSuccess", Obj()).Set("m_ButtonListObj", Obj()).Set("m_CountObjList", Objs(10)).Set("m_GodHand", Obj());
            // Five button rows of five objects each, which the test reads back as a list of lists
            // in m_ButtonList.
            for (int i = 1; i <= 5; i++) x.Set("m_ButtonList_" + i, Objs(5));
        };
    }

    // Slot s holds block start[s], the layout the moves read.
    private static Action<S52_Popup_6> Blocks()
    {
        return x =>
        {
            // Slot 0 holds block 8, slot 1 holds block 9, and so on. The solved test checks that
            // slot i ends up holding block i.
            int[] start = { 8, 9, 6, 10, 12, 13, 0, 15, 11, 3, 14, 2, 7, 4, 5, 1 };
            List<Transform> slots = Objs(16).Select(o => o.transform).ToList(), blocks = Objs(16).Select(o => o.transform).ToList();
            // SetParent with false keeps each block's local position as it is under its slot.
            for (int s = 0; s < 16; s++) blocks[start[s]].SetParent(slots[s], false);
            x.Set("m_GodHand", Obj()).Set("m_PuzzleList_1", slots).Set("m_PuzzleBlock", blocks);
        };
    }

    private static Action<S53_Popup_7> Tiles()
    {
        // Thirty-six tiles, read by the tile test as six rows of six.
        return x => x.Set("m_pendant", Obj()).Set("m_Cover", Obj("Cover", true)).Set("m_ButtonListObj", Obj()).Set("m_GodHand", Obj())
            .Set("m_ButtonList", Objs(36).Select(o => o.transform).ToList());
    }

    private static List<Obj_Item> Beakers()
    {
        // Each beaker gets a BoxCollider2D before its Obj_Item.
        return Objs(4).Select(o => { o.AddComponent<BoxCollider2D>(); return o.AddComponent<Obj_Item>(); }).ToList();
    }

    private static List<GameObject> Pots()
    {
        // Four pots, each given a UI2DSprite.
        return Objs(4).Select(o => { o.AddComponent<UI2DSprite>(); return o; }).ToList();
    }

    // ---------------------------------------------------------------- scene and input

    // The stage's scene with these items given (the first one in use), and the popup T hidden under
    // the UI root with its Animator, opened by a tap on the world object _name whose affected objects
    // start as _slots ("10": slot 0 shown, slot 1 hidden).
    private T Open<T>(int _stage, string _name, string _slots, Action<T> _fill, params string[] _items) where T : UI_Popup_Base
    {
        // Every Open starts a new scene. The stage build gets both the given items and m_Gets.
        TestHelpers.Reset();
        InGameScene.Build(_stage, _items.Concat(m_Gets).ToArray());
        foreach (string item in _items) InGameScene.GiveItem(item);
        // Only the first given item is put in use; later items have to be switched in with
        // InGameScene.UseItem.
        if (_items.Length > 0) InGameScene.UseItem(_items[0]);
        // The popup object is created inactive under the UI root, so the tap below is what opens
        // it.
        GameObject go = Obj(typeof(T).Name, false, InGameScene.UIRoot);
        go.AddComponent<Animator>();
        T popup = go.AddComponent<T>();
        // The fill runs before the opener is placed and tapped, so the popup's fields are set
        // before it opens.
        _fill?.Invoke(popup);
        // One slot object is made per character of _slots, and it is active only for '1'.
        m_Opener = InGameScene.Place<Obj_Popup>(_name, 0, 0, o => o.Set("m_UI_Popup_Base", popup).Set("affectedObjs", _slots.Select(c => Obj("Slot", c == '1')).ToList()));
        InGameScene.Tap(m_Opener.gameObject);
        return popup;
    }

    // A hidden clear door as the opener's next affected object.
    private Obj_Door HiddenClearDoor()
    {
        Obj_Door door = InGameScene.Door("Door_Clear", 2, 3, 0);
        door.gameObject.SetActive(false);
        TestHelpers.Get<List<GameObject>>(m_Opener, "affectedObjs").Add(door.gameObject);
        return door;
    }

    private string Slots()
    {
        // Reads the slots in list order, including doors appended after Open; "" gives an empty
        // string.
        return string.Concat(TestHelpers.Get<List<GameObject>>(m_Opener, "affectedObjs").Select(o => o.activeSelf ? '1' : '0'));
    }

    // Presses the buttons that name these handlers, in order.
    private static void Press(UI_Popup_Base _p, string _handlers)
    {
        // Handler names are separated by single spaces.
        foreach (string h in _handlers.Split(' ')) _p.SendMessage(h);
    }

    // Taps Touch_NumPad_1, _2, ... the given numbers of times.
    private static void Dials(UI_Popup_Base _p, params int[] _taps)
    {
        // Dials(p, 2, 0, 3) sends Touch_NumPad_1 twice, Touch_NumPad_2 never and Touch_NumPad_3
        // three times.
        for (int i = 0; i < _taps.Length; i++)
            for (int n = 0; n < _taps[i]; n++) _p.SendMessage("Touch_NumPad_" + (i + 1));
    }

    private static T Numbers<T>(T _p, int _dials) where T : UI_Popup_Base
    {
        // Gives the popup one sprite per dial and ten number images.
        return _p.Set("m_NumList", Sprites(_dials)).Set("m_NumImageList", Images(10));
    }

    private static GameObject Obj(string _name = "Obj", bool _active = false, Transform _parent = null)
    {
        GameObject go = new GameObject(_name);
        // SetParent with false keeps the object's local transform values under the new parent.
        if (_parent != null) go.transform.SetParent(_parent, false);
        go.SetActive(_active);
        return go;
    }

    private static List<GameObject> Objs(int _count)
    {
        return Enumerable.Range(0, _count).Select(i => Obj("Obj_" + i)).ToList();
    }

    private static List<UI2DSprite> Sprites(int _count)
    {
        return Objs(_count).Select(o => o.AddComponent<UI2DSprite>()).ToList();
    }
}
