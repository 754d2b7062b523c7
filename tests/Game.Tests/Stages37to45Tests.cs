/*
 * Plays the stage 37 to 45 puzzles through the same inputs a player would use, then checks that
 * the doors, game-over screens and inventories end up in the expected state. Every test calls
 * Scene first, which resets TestHelpers and builds the stage with its starting items. The other
 * helpers hang hidden popups under InGameScene.UIRoot, wire world objects through their private
 * fields, and tap an opener so that the popup shows. Type and Dial turn a code into handler
 * presses. TestHelpers.Run then advances time so that delayed results and timers finish before the
 * assertions are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;
using static InGameScene;

/// <summary>
/// Stage puzzles 37 to 45, each started as the player starts it: a popup opened by tapping its world
/// object, a world object tapped, items given and used through the inventory, buttons pressed by
/// calling the handlers they name, frames run. The timed traps run their clocks out.
/// </summary>
public class Stages37to45Tests
{
    // ---- scene parts: popups hidden under the UI root as the scene holds them, openers in the room ----

    private static void Scene(int _stage, params string[] _items)
    {
        // Reset runs before Build so that the stage is built after the helpers have been reset;
        // _items goes straight to Build as the stage's item names.
        TestHelpers.Reset();
        InGameScene.Build(_stage, _items);
    }

    /// <summary>The popup with every widget, object, sprite and curve field filled as the scene holds them, hidden.</summary>
    private static T Popup<T>(Action<T> _fill = null) where T : UI_Popup_Base
    {
        // The popup object is named after its type and parented to the scene's UI root. An
        // Animator is added before the caller's _fill runs, so _fill sees a popup that already has
        // one.
        T p = TestHelpers.Auto<T>(typeof(T).Name, 10, c => { c.gameObject.AddComponent<Animator>(); _fill?.Invoke(c); }, InGameScene.UIRoot);
        // The popup starts hidden, so Open's activeSelf check only passes if the tap is what
        // showed it.
        p.gameObject.SetActive(false);
        return p;
    }

    /// <summary>Places the world object that opens the popup at (x, 0) and taps it; the popup shows.</summary>
    private static Obj_Popup Open(string _name, UI_Popup_Base _popup, params GameObject[] _affected)
    {
        // The opener is placed at the origin. m_UI_Popup_Base is pointed at the popup, and
        // affectedObjs gets the given objects in order; with no objects passed it gets an empty
        // list.
        Obj_Popup t_Opener = InGameScene.Place<Obj_Popup>(_name, 0, 0, o => o.Set("m_UI_Popup_Base", _popup).Set("affectedObjs", _affected.ToList()));
        InGameScene.Tap(t_Opener.gameObject);
        Assert.True(_popup.gameObject.activeSelf);
        // The opener is returned so tests can check afterwards that its collider was turned off or
        // that it was hidden.
        return t_Opener;
    }

    /// <summary>A locked clear door in the room at (x, 0); its child 0 is the open door.</summary>
    private static Obj_Door Door(float _x = 3, bool _locked = true, params GameObject[] _affected)
    {
        // m_isPuzzleLock comes from _locked. Because _affected is a params array after two
        // optional parameters, a caller that wants affected objects must also pass _x and _locked,
        // as the stage 40 test does.
        return InGameScene.Door("Door_Clear", 2, _x, 0, 1, d => d.Set("m_isPuzzleLock", _locked).Set("affectedObjs", _affected.ToList()));
    }


    /// <summary>The game-over screen as the scene holds it; returns its hidden root, which Show_GameOver shows.</summary>
    private static GameObject GameOver()
    {
        // The game-over screen's m_Popup_Clear is wired to the scene's clear popup, which the
        // stage 43 success path later expects to see shown.
        InGame_GameOver t_Over = TestHelpers.Auto<InGame_GameOver>("InGame_GameOver", 2, g => g.Set("m_Popup_Clear", InGameScene.Clear), InGameScene.UIRoot);
        // The screen's own m_GameOverObj is the object the tests watch, not the component's
        // GameObject.
        GameObject t_Root = TestHelpers.Get<GameObject>(t_Over, "m_GameOverObj");
        // It is hidden here, so a later activeSelf of true can only come from the game-over path.
        t_Root.SetActive(false);
        return t_Root;
    }


    /// <summary>
    /// Builds _n objects named g0 to g(n-1), all with the same active flag. Example: Gos(4) gives
    /// g0..g3, all inactive.
    /// </summary>
    private static List<GameObject> Gos(int _n, bool _active = false) { return Enumerable.Range(0, _n).Select(i => Go("g" + i, _active)).ToList(); }
    /// <summary>
    /// Adds an Animator to an active object and turns the animator off; tests read the triggers it
    /// records.
    /// </summary>
    private static Animator Ani() { Animator a = Go("Ani", true).AddComponent<Animator>(); a.enabled = false; return a; }
    /// <summary>
    /// Reads a private List&lt;T&gt; field of the given object by name.
    /// </summary>
    private static List<T> List<T>(object _popup, string _field) { return TestHelpers.Get<List<T>>(_popup, _field); }


    /// <summary>Types a code on Touch_NumPad_&lt;char&gt; keys.</summary>
    private static void Type(object _popup, string _code) { Press(_popup, _code.Select(c => "Touch_NumPad_" + c).ToArray()); }

    /// <summary>Turns dial i (Touch_NumPad_i+1) the given number of times.</summary>
    private static void Dial(object _popup, params int[] _turns)
    {
        // Dial i is driven by key Touch_NumPad_(i+1). Example: Dial(p, 8, 5) presses
        // Touch_NumPad_1 eight times and then Touch_NumPad_2 five times.
        for (int i = 0; i < _turns.Length; i++)
        {
            // A turn count of zero presses nothing, which is how a 0 digit is entered.
            for (int k = 0; k < _turns[i]; k++) Press(_popup, "Touch_NumPad_" + (i + 1));
        }
    }

    // ---- Stage 37 ----

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void S37_Tiles_4_8_12_16_20_OpenTheDoor_TheThirdWrongSetEndsTheGame(bool _solve)
    {
        Scene(37);
        GameObject t_Over = GameOver();
        Obj_Door t_Door = Door(5);
        // These three marks are the puzzle's m_Die_Black list; one more shows after each wrong
        // set.
        List<GameObject> t_Marks = Gos(3);
        var t_Tiles = new List<S37_BasePuzzleButton>();
        // t_Tiles is still empty when the puzzle is made, and the loop below fills that same list
        // afterwards.
        S37_BasePuzzle t_Puzzle = TestHelpers.Make<S37_BasePuzzle>("BasePuzzle", p => p.Set("m_BasePuzzleButtonList", t_Tiles).Set("m_Die_Black", t_Marks).Set("m_Door", t_Door.gameObject));
        for (int i = 0; i < 25; i++)
        {
            // A per-iteration copy, so each tile's fill lambda keeps its own index.
            int t_Index = i;
            // Tiles form a 5x5 grid in row-major order. Column i % 5 sits at x = -6 + 1.2 * column
            // and row i / 5 at y = 2.4 - 1.2 * row. Example: tile 12 is row 2, column 2, at (-3.6,
            // 0). Tiles 4, 8, 12, 16 and 20 run diagonally from the top-right corner to the
            // bottom-left one.
            t_Tiles.Add(InGameScene.Place<S37_BasePuzzleButton>("Tile_" + i, -6 + i % 5 * 1.2f, 2.4f - i / 5 * 1.2f, b => b.Set("m_BasePuzzle", t_Puzzle)
                .Set("m_SpriteRenderer", b.GetComponent<SpriteRenderer>()).Set("m_ButtonOn", Go("On")).Set("m_Index", t_Index)));
        }
        // A set is five taps, followed by 0.6 seconds of play so the puzzle can judge the set and
        // reset the tiles.
        Action<int[]> t_Set = tiles => { foreach (int i in tiles) InGameScene.Tap(t_Tiles[i].gameObject); TestHelpers.Run(0.6f); };

        // Tile 0 is the top-left corner and is off the diagonal, so this is the first wrong set.
        t_Set(new[] { 0, 4, 8, 12, 16 });
        // Tile 24, the bottom-right corner, makes the second wrong set.
        t_Set(new[] { 4, 8, 12, 16, 24 });
        // Two wrong sets have shown the first two marks.
        Assert.True(t_Marks[0].activeSelf && t_Marks[1].activeSelf);
        // After each judged set every tile's light is off again.
        Assert.All(t_Tiles, t => Assert.False(TestHelpers.Get<GameObject>(t, "m_ButtonOn").activeSelf));

        // The right set is tapped out of order, so tap order is expected not to matter. The wrong
        // set swaps tile 20 for tile 19, making it the third wrong set.
        t_Set(_solve ? new[] { 20, 4, 16, 8, 12 } : new[] { 4, 8, 12, 16, 19 });

        // Solving shows the door open; the third wrong set instead shows the game-over screen.
        Assert.Equal(_solve, ShownOpen(t_Door));
        Assert.Equal(!_solve, t_Over.activeSelf);
    }

    // ---- Stage 38 ----

    [Fact]
    public void S38_Powder_ShowsTheHint()
    {
        Scene(38, "c4_s2_Item_powder");
        // The hint starts hidden, so showing it must come from using the powder.
        S38_Popup_1 t_Popup = Popup<S38_Popup_1>(p => TestHelpers.Get<GameObject>(p, "m_Hint").SetActive(false));
        GameObject t_Shown = Go("hint");
        InGameScene.GiveItem("c4_s2_Item_powder");
        // t_Shown is the opener's affected object.
        Open("Popup_Hint", t_Popup, t_Shown);

        // Using the item before the powder is selected in the inventory changes nothing.
        t_Popup.Use_Item();
        Assert.False(t_Shown.activeSelf);
        // Selects the powder so the popup's next Use_Item consumes it.
        InGameScene.UseItem("c4_s2_Item_powder");
        t_Popup.Use_Item();

        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_Hint").activeSelf && t_Shown.activeSelf);
        // The powder is used up.
        Assert.False(Has("c4_s2_Item_powder"));
    }

    /// <summary>
    /// The two step strings differ only in the last step: R for the right path, B for a wrong one.
    /// </summary>
    [Theory]
    [InlineData("RBBRRURRBBLBBRR")]
    [InlineData("RBBRRURRBBLBBRB")]
    public void S38_Maze_FifteenSteps_OpenTheDoor_AWrongStepEndsTheGame(string _steps)
    {
        Scene(38);
        GameObject t_Over = GameOver();
        S38_Popup_2 t_Popup = Popup<S38_Popup_2>();
        GameObject t_Closed = Go("lock", true), t_Opened = Go("lock_open");
        S38_GameOverEffect t_Effect = Go("GameOverEffect").AddComponent<S38_GameOverEffect>();
        Obj_Door t_Door = Door();
        Open("Popup_Password", t_Popup, t_Closed, t_Opened, t_Effect.gameObject, t_Door.gameObject);
        // Only the first input ends in "RR", so this picks out the solving case.
        bool t_Right = _steps.EndsWith("RR");

        // R maps to Use_Right, B to Use_Bottom and U to Use_Up; any other character, here only L,
        // maps to Use_Left.
        foreach (char c in _steps) Press(t_Popup, c == 'R' ? "Use_Right" : c == 'B' ? "Use_Bottom" : c == 'U' ? "Use_Up" : "Use_Left");
        // 1.5 seconds lets the result play out before anything is checked.
        TestHelpers.Run(1.5f);

        if (t_Right)
        {
            // On success the two counter digits show the sprites at index 6 (tens) and index 5
            // (ones) of m_NumSpriteList.
            List<Sprite> t_Nums = List<Sprite>(t_Popup, "m_NumSpriteList");
            Assert.Same(t_Nums[6], TestHelpers.Get<UI2DSprite>(t_Popup, "m_Num_10").sprite2D);
            Assert.Same(t_Nums[5], TestHelpers.Get<UI2DSprite>(t_Popup, "m_Num_1").sprite2D);
            // The popup closes and the closed lock hides.
            Assert.False(t_Popup.gameObject.activeSelf || t_Closed.activeSelf);
            Assert.True(t_Opened.activeSelf && ShownOpen(t_Door));
            return;
        }
        // A wrong step shows the effect object and leaves the door closed; the game-over screen
        // waits for the effect to finish.
        Assert.True(t_Effect.gameObject.activeSelf);
        Assert.False(ShownOpen(t_Door));
        t_Effect.GameOver(); // the effect animation's end event
        Assert.True(t_Over.activeSelf);
    }

    // ---- Stage 39 ----

    [Fact]
    public void S39_Device_TakesThePipe()
    {
        Scene(39, "c4_s3_item_pipe_2");
        S39_Popup_1 t_Popup = Popup<S39_Popup_1>();
        GameObject t_Off = Go("device_off", true), t_On = Go("device_on");
        InGameScene.GiveItem("c4_s3_item_pipe_2");
        Obj_Popup t_Opener = Open("Popup_Device", t_Popup, t_Off, t_On);

        // The pipe is selected first; Use_Item acts on the selected item.
        InGameScene.UseItem("c4_s3_item_pipe_2");
        t_Popup.Use_Item();
        // The popup's m_Obj hides at once, before any time passes.
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_Obj").activeSelf);
        // One second lets the popup close itself.
        TestHelpers.Run(1f);

        // The opener's collider is turned off, so the device popup cannot be reopened, and the
        // off-state world object hides.
        Assert.False(t_Popup.gameObject.activeSelf || t_Opener.GetComponent<Collider2D>().enabled || t_Off.activeSelf);
        Assert.True(t_On.activeSelf);
    }

    /// <summary>
    /// Both inputs place the same three gears, differing only in which of red and black goes first;
    /// only the red-first order is the right one.
    /// </summary>
    [Theory]
    [InlineData("red", "black", "yb")]
    [InlineData("black", "red", "yb")]
    public void S39_Gears_RedBlackYb_RunTheDoorDevice_AnyOtherOrderEndsTheGame(string _1, string _2, string _3)
    {
        string[] t_Gears = { "c4_s3_item_sawtooth_" + _1, "c4_s3_item_sawtooth_" + _2, "c4_s3_item_sawtooth_" + _3 };
        Scene(39, t_Gears);
        GameObject t_Over = GameOver();
        S39_Popup_2 t_Popup = Popup<S39_Popup_2>(p =>
        {
            // The device sprites start hidden and the animator starts disabled, so the check that
            // follows the third gear shows the puzzle starting it.
            foreach (UI2DSprite d in List<UI2DSprite>(p, "m_DeviceList")) d.gameObject.SetActive(false);
            TestHelpers.Get<Animator>(p, "m_DeviceAni").enabled = false;
        });
        GameObject t_Broken = Go("device_broken");
        // The door is unlocked and hidden; a right answer must both show it and open it.
        Obj_Door t_Door = Door(3, false);
        t_Door.gameObject.SetActive(false);
        foreach (string g in t_Gears) InGameScene.GiveItem(g);
        Open("Popup_DoorDevice", t_Popup, t_Broken, t_Door.gameObject);

        // Gear i is selected and then placed with Use_Item_(i+1), so slot order follows the input
        // order.
        for (int i = 0; i < 3; i++)
        {
            InGameScene.UseItem(t_Gears[i]);
            Press(t_Popup, "Use_Item_" + (i + 1));
        }
        // Filling the third slot starts the device animation whatever the order.
        Assert.True(TestHelpers.Get<Animator>(t_Popup, "m_DeviceAni").enabled);
        // 3.5 seconds lets the animation and its outcome finish.
        TestHelpers.Run(3.5f);

        // A right order opens the door; a wrong one shows the broken device and the game-over
        // screen.
        bool t_Right = _1 == "red";
        Assert.Equal(t_Right, t_Door.gameObject.activeSelf && TestHelpers.Get<bool>(t_Door, "m_isOpen"));
        Assert.Equal(!t_Right, t_Broken.activeSelf);
        Assert.Equal(!t_Right, t_Over.activeSelf);
    }

    // ---- Stage 40 ----

    [Fact]
    public void S40_DoorLock_8543_FreesTheDoor_AndAWrongCodeClears()
    {
        Scene(40);
        // m_ScreenOpen starts hidden, so its appearing marks the right code.
        S40_Popup_1 t_Popup = Popup<S40_Popup_1>(p => TestHelpers.Get<GameObject>(p, "m_ScreenOpen").SetActive(false));
        GameObject t_Lock = Go("lock", true), t_Unlocked = Go("unlocked"), t_Knives = Go("knives", true), t_Buttons = Go("buttons", true);
        // The knives and buttons are the door's affected objects and should hide once the door
        // opens.
        Obj_Door t_Door = Door(3, false, t_Knives, t_Buttons);
        // The door's collider starts off, so the door cannot be tapped until the lock is solved.
        t_Door.GetComponent<Collider2D>().enabled = false;
        Obj_Popup t_Opener = Open("Popup_DoorPuzzle", t_Popup, t_Door.gameObject, t_Lock, t_Unlocked);

        // 8544 is one digit off the right code.
        Type(t_Popup, "8544");
        TestHelpers.Run(1.8f);
        // After 1.8 seconds the wrong entry is cleared: the digit count is back to 0 and the error
        // screen is hidden again.
        Assert.Equal(0, TestHelpers.Get<int>(t_Popup, "m_OnCount"));
        Assert.False(TestHelpers.Get<UI2DSprite>(t_Popup, "m_ScreenError").gameObject.activeSelf);

        // The right code shows m_ScreenOpen at once, before any time passes.
        Type(t_Popup, "8543");
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenOpen").activeSelf);
        TestHelpers.Run(1.5f);
        // After 1.5 seconds the popup is closed, its opener can no longer be tapped, the lock
        // swaps to its unlocked object, and the door's collider is back on.
        Assert.False(t_Popup.gameObject.activeSelf || t_Opener.GetComponent<Collider2D>().enabled || t_Lock.activeSelf);
        Assert.True(t_Unlocked.activeSelf && t_Door.GetComponent<Collider2D>().enabled);

        // A tap on the freed door opens it and hides its affected knives and buttons.
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door));
        Assert.False(t_Knives.activeSelf || t_Buttons.activeSelf);
    }

    [Fact]
    public void S40_KnifeButtons_FireOnOneTwoThreePresses_TheTenthPressEndsTheGame()
    {
        Scene(40);
        GameObject t_Over = GameOver();
        // The object is named after the door puzzle's opener; the puzzle holds its collider as
        // m_DoorPuzzleCollider.
        Collider2D t_DoorPuzzle = Go("Popup_DoorPuzzle", true).AddComponent<BoxCollider2D>();
        List<Animator> t_Knives = Enumerable.Range(0, 4).Select(i => Ani()).ToList();
        var t_Buttons = new List<S40_BasePuzzleButton>();
        // Four knives and four buttons are paired by list index.
        S40_BasePuzzle t_Puzzle = TestHelpers.Make<S40_BasePuzzle>("BasePuzzle", p => p.Set("m_DoorPuzzleCollider", t_DoorPuzzle).Set("m_KnifeList", t_Knives).Set("m_BasePuzzleButtonList", t_Buttons));
        for (int i = 0; i < 4; i++)
        {
            int t_Index = i;
            // The buttons sit in a row at x = -6, -4.5, -3 and -1.5.
            t_Buttons.Add(InGameScene.Place<S40_BasePuzzleButton>("Button_" + i, -6 + i * 1.5f, 0, b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOn", Go("On")).Set("m_Index", t_Index)));
        }

        // Round r taps the first r buttons and then button 3. That makes 2, 3 and 4 taps, nine in
        // all, so the next tap is the tenth.
        for (int t_Round = 1; t_Round <= 3; t_Round++)
        {
            for (int i = 0; i < t_Round; i++) InGameScene.Tap(t_Buttons[i].gameObject);
            // Each of the first r knives has just been told to show.
            Assert.All(t_Knives.Take(t_Round), k => Assert.Equal("_Show", k.Triggers.Last()));
            // Knife 0 fires once per round, so its trigger count equals the round number.
            Assert.Equal(t_Round, t_Knives[0].Triggers.Count);
            // While a round runs, the door puzzle's opener cannot be tapped.
            Assert.False(t_DoorPuzzle.enabled);
            // Button 3 ends the round, and its light is off straight away.
            InGameScene.Tap(t_Buttons[3].gameObject);
            Assert.False(TestHelpers.Get<GameObject>(t_Buttons[3], "m_ButtonOn").activeSelf);
            // 5.1 seconds resets the round: the opener's collider and every button's sprite come
            // back.
            TestHelpers.Run(5.1f);
            Assert.True(t_DoorPuzzle.enabled);
            Assert.All(t_Buttons, b => Assert.True(b.GetComponent<SpriteRenderer>().enabled));
        }

        // Tapping all four buttons, the first of which is the tenth tap, sends every knife its
        // _Die trigger.
        foreach (S40_BasePuzzleButton b in t_Buttons) InGameScene.Tap(b.gameObject);
        Assert.All(t_Knives, k => Assert.Equal("_Die", k.Triggers.Last()));
        // The game-over screen does not appear at once; it shows after 3.6 more seconds.
        Assert.False(t_Over.activeSelf);
        TestHelpers.Run(3.6f);
        Assert.True(t_Over.activeSelf);
    }

    // ---- Stage 41 ----

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void S41_Gas_CottonWithinTenSecondsBlocksIt_ElseTheGameEnds(bool _inTime)
    {
        Scene(41, "c4_s5_Item_spanner", "c4_s5_Item_pipe", "c4_s5_Item_cottn2");
        GameObject t_Over = GameOver(), t_Blocked = Go("cottn2");
        // The gas starts inactive; the pipe lists it as an affected object.
        S41_Gas t_Gas = InGameScene.Place<S41_Gas>("Gas", 2, 0, g => g.Set("m_Cottn2", t_Blocked), false);
        Obj_Item t_Pipe = InGameScene.Place<Obj_Item>("c4_s5_Item_pipe", -2, 0, p => p.Set("affectedObjs", new List<GameObject> { t_Gas.gameObject }));
        InGameScene.GiveItem("c4_s5_Item_spanner");
        InGameScene.GiveItem("c4_s5_Item_cottn2");

        // Tapping the pipe with no spanner selected leaves the gas hidden.
        InGameScene.Tap(t_Pipe.gameObject);
        Assert.False(t_Gas.gameObject.activeSelf);
        InGameScene.UseItem("c4_s5_Item_spanner");
        // With the spanner selected the tap starts the gas, which also starts its clock.
        InGameScene.Tap(t_Pipe.gameObject);
        Assert.True(t_Gas.gameObject.activeSelf);
        TestHelpers.Run(5f);
        // After 5 seconds the pipe is in the inventory.
        Assert.True(Has("c4_s5_Item_pipe"));

        // In time: the cotton is used on the gas 5 seconds after it started.
        if (_inTime)
        {
            InGameScene.UseItem("c4_s5_Item_cottn2");
            InGameScene.Tap(t_Gas.gameObject);
            Assert.False(t_Gas.gameObject.activeSelf);
            // The gas hides and the blocking object shows; the cotton is used up.
            Assert.True(t_Blocked.activeSelf);
            Assert.False(Has("c4_s5_Item_cottn2"));
        }
        // 5.5 more seconds brings the gas to 10.5 seconds. It ends the game only if it was never
        // blocked.
        TestHelpers.Run(5.5f);
        Assert.Equal(!_inTime, t_Over.activeSelf);
    }

    [Fact]
    public void S41_Columns_389465_OpenTheDoor()
    {
        Scene(41);
        S41_Popup_1 t_Popup = Popup<S41_Popup_1>();
        // The button component's Ani_Up_End is the end-of-animation call that each toggle waits
        // for.
        S41_Popup_1_Button t_Button = Go("Button", true).AddComponent<S41_Popup_1_Button>();
        GameObject t_Shown = Go("door_puzzle_open");
        Obj_Door t_Door = Door();
        Obj_Popup t_Opener = Open("Popup_DoorPuzzle", t_Popup, t_Door.gameObject, t_Shown);
        // Every press is followed by Ani_Up_End, as a played animation would send it, before the
        // next press.
        Action<string[]> t_Toggle = handlers =>
        {
            foreach (string h in handlers) { Press(t_Popup, h); t_Button.Ani_Up_End(); } // each toggle's animation ends
        };
        // Names the first n bottom buttons of one line. Example: (2, 3) gives
        // Touch_Line_2_Buttom_1 to Touch_Line_2_Buttom_3.
        Func<int, int, string[]> t_Bottoms = (line, n) => Enumerable.Range(1, n).Select(b => "Touch_Line_" + line + "_Buttom_" + b).ToArray();

        // Toggling one bottom button twice sends _On and then _Off, so the button is back off
        // before the real entry.
        t_Toggle(new[] { "Touch_Line_1_Buttom_4", "Touch_Line_1_Buttom_4" });
        Assert.Equal(new[] { "_On", "_Off" }, List<Animator>(t_Popup, "m_Bottom_Button_1_List")[3].Triggers);
        t_Toggle(t_Bottoms(1, 3).Concat(t_Bottoms(2, 3)).Concat(t_Bottoms(3, 4)).Concat(t_Bottoms(4, 4)).Concat(t_Bottoms(5, 1)).ToArray());
        t_Toggle(new[] { "Touch_Top_Line_2_Buttom", "Touch_Top_Line_3_Buttom", "Touch_Top_Line_5_Buttom" });
        Assert.Equal(new[] { 3, 8, 9, 4, 6, 0 }, List<int>(t_Popup, "m_NumCountList"));
        // Lighting top 6 makes the sixth count 5, giving 389465; the door then opens after 1.5
        // seconds.
        t_Toggle(new[] { "Touch_Top_Line_6_Buttom" });
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf || t_Opener.GetComponent<Collider2D>().enabled);
        Assert.True(t_Shown.activeSelf && ShownOpen(t_Door));
    }

    // ---- Stage 42 ----

    [Fact]
    public void S42_Lighter_TakenItLightsTheDark_UsedItRevealsIt()
    {
        Scene(42, "c4_s6_item_lighter");
        Animator t_Ani = Ani();
        GameObject t_Candle = Go("Candle");
        S42_Black t_Black = InGameScene.Place<S42_Black>("Black", 2, 0, b => b.Set("m_BlackAni", t_Ani));
        // The dark object's collider is off until the lighter is picked up.
        t_Black.GetComponent<Collider2D>().enabled = false;
        Obj_Item t_Lighter = InGameScene.Place<Obj_Item>("c4_s6_item_lighter", -2, 0, i => i.Set("affectedObjs", new List<GameObject> { t_Black.gameObject, t_Candle }));

        // Tapping the lighter in the room takes it. After 1.1 seconds it is in the inventory, the
        // dark object can be tapped and the candle shows.
        InGameScene.Tap(t_Lighter.gameObject);
        TestHelpers.Run(1.1f);
        Assert.True(Has("c4_s6_item_lighter"));
        Assert.True(t_Black.GetComponent<Collider2D>().enabled && t_Candle.activeSelf);
        // A tap without the lighter selected sends no trigger.
        InGameScene.Tap(t_Black.gameObject);
        Assert.Empty(t_Ani.Triggers);

        InGameScene.UseItem("c4_s6_item_lighter");
        // With the lighter selected, the tap sends exactly one _Show.
        InGameScene.Tap(t_Black.gameObject);
        Assert.Equal("_Show", t_Ani.Triggers.Single());
        // The shared m_isPopupAni flag is raised while the dark animation plays, and Show_End
        // clears it.
        Assert.True(Common.Shared.m_isPopupAni);
        t_Black.Show_End();
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Theory]
    [InlineData("15324")]
    [InlineData("12345")]
    public void S42_Potions_15324_ShowTheMagic_AnyOtherOrderFails(string _order)
    {
        string[] t_Potions = _order.Select(n => "c4_s6_item_potion_" + n).ToArray();
        Scene(42, t_Potions);
        S42_Magic t_Magic = InGameScene.Place<S42_Magic>("Magic", 0, 0, m =>
        {
            // Each colour and the fail result get their own object, so each can be checked alone.
            foreach (string f in new[] { "m_R", "m_G", "m_B", "m_Y", "m_P", "m_Fail" }) m.Set(f, Go(f));
            m.Set("m_Success", Go("Magic_Success"));
        });
        foreach (string p in t_Potions) InGameScene.GiveItem(p);

        // Each potion is selected and then used by tapping the magic, in the order given.
        foreach (string p in t_Potions)
        {
            InGameScene.UseItem(p);
            InGameScene.Tap(t_Magic.gameObject);
        }

        bool t_Right = _order == "15324";
        // Only the 15324 order shows success; any other order shows the fail object.
        Assert.Equal(t_Right, TestHelpers.Get<GameObject>(t_Magic, "m_Success").activeSelf);
        Assert.Equal(!t_Right, TestHelpers.Get<GameObject>(t_Magic, "m_Fail").activeSelf);
        // The first colour object is hidden at the end either way.
        Assert.False(TestHelpers.Get<GameObject>(t_Magic, "m_R").activeSelf);
        // Every slot is empty afterwards, so the potions are used up even when the order is wrong.
        Assert.All(InGameScene.Inventory.m_SlotList, s => Assert.True(s.Get_IsEmpty()));
    }

    [Fact]
    public void S42_Typewriter_GetItemTakesThePaper()
    {
        Scene(42);
        S42_Popup_2 t_Popup = Popup<S42_Popup_2>();
        GameObject t_Paper = Go("paper", true);
        Open("Popup_typewriter", t_Popup, t_Paper);

        // Get_Item hides the paper, which is the opener's affected object.
        t_Popup.Get_Item();

        Assert.False(t_Paper.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void S42_Wires_AllCutWithTheMagicShownGiveTheKeyboard_ElseTheGameEnds(bool _magic)
    {
        string[] t_Keys = "EILNS".Select(c => "c4_s6_Item_keyboard_" + c).ToArray();
        // The nipper is added to the stage items together with the five keyboard keys.
        Scene(42, t_Keys.Append("c4_s6_Item_nipper").ToArray());
        GameObject t_Over = GameOver();
        // Whether the cut wires give the keyboard depends on this Magic_Success object's active
        // state.
        Go("Magic_Success", _magic);
        S42_Popup_3 t_Popup = Popup<S42_Popup_3>(p =>
        {
            // These three objects start hidden, so each one appearing marks a step of the outcome.
            foreach (string f in new[] { "m_Eye", "m_Mouse", "m_MouseItem" }) TestHelpers.Get<GameObject>(p, f).SetActive(false);
            // Five wires, each starting with its off object shown and its on object hidden.
            p.Set("m_Botton_Off_List", Gos(5, true)).Set("m_Botton_On_List", Gos(5));
        });
        InGameScene.GiveItem("c4_s6_Item_nipper");
        Open("Popup_mouse", t_Popup);

        // A wire tap without the nipper selected does not cut it.
        t_Popup.Touch_Line_1_Buttom_1();
        Assert.False(List<GameObject>(t_Popup, "m_Botton_On_List")[0].activeSelf);
        InGameScene.UseItem("c4_s6_Item_nipper");
        // With the nipper selected all five wires are cut, which shows the mouse.
        Press(t_Popup, Enumerable.Range(1, 5).Select(i => "Touch_Line_1_Buttom_" + i).ToArray());
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_Mouse").activeSelf);

        if (_magic)
        {
            Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_MouseItem").activeSelf);
            // Taking the item, then 2.1 seconds, puts all five keyboard keys in the inventory and
            // hides the mouse's item.
            t_Popup.Get_Item();
            TestHelpers.Run(2.1f);
            Assert.All(t_Keys, k => Assert.True(Has(k)));
            Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_MouseItem").activeSelf);
            return;
        }
        // Without the magic shown the eye appears, and the game ends 1.1 seconds later.
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_Eye").activeSelf);
        TestHelpers.Run(1.1f);
        Assert.True(t_Over.activeSelf);
    }

    [Fact]
    public void S42_DoorDials_851216_OpenTheDoor()
    {
        Scene(42);
        S42_Popup_4 t_Popup = Popup<S42_Popup_4>(p => TestHelpers.Get<GameObject>(p, "m_ScreenOpen").SetActive(false));
        // The door is unlocked and hidden; the right dials both show it and open it.
        Obj_Door t_Door = Door(3, false);
        t_Door.gameObject.SetActive(false);
        Obj_Popup t_Opener = Open("Popup_DoorPuzzle", t_Popup, t_Door.gameObject);

        // Six dials turned 8, 5, 1, 2, 1 and 6 times give 851216.
        Dial(t_Popup, 8, 5, 1, 2, 1, 6);
        // Eight turns of dial 1 set entry 1 of m_NumList_1 to sprite 8 of m_NumSpriteList.
        Assert.Same(List<Sprite>(t_Popup, "m_NumSpriteList")[8], List<UI2DSprite>(t_Popup, "m_NumList_1")[1].sprite2D);
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenOpen").activeSelf);
        TestHelpers.Run(1.5f);

        // Here the opener itself is hidden, not only its collider.
        Assert.False(t_Opener.gameObject.activeSelf);
        Assert.True(t_Door.gameObject.activeSelf && TestHelpers.Get<bool>(t_Door, "m_isOpen"));
    }

    // ---- Stage 43 ----

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void S43_Dials_1035_OpenTheDoorBeforeTheMonster_ElseItEndsTheGameAt20Minutes(bool _inTime)
    {
        Scene(43);
        GameObject t_Over = GameOver();
        List<GameObject> t_Steps = Gos(4);
        // The monster door's m_SoilList steps show its progress.
        InGameScene.Place<S43_MonsterDoor>("MonsterDoor", -4, 0, m => m.Set("m_SoilList", t_Steps));
        // Just past 10 minutes, step 1 is shown and step 0 hidden.
        TestHelpers.Run(601f, 0.5f);
        Assert.True(t_Steps[1].activeSelf);
        Assert.False(t_Steps[0].activeSelf);

        if (!_inTime)
        {
            // 600 more seconds gives 1201 seconds, just past 20 minutes: the last step shows and
            // the game ends.
            TestHelpers.Run(600f, 0.5f);
            Assert.True(t_Steps[3].activeSelf);
            Assert.True(t_Over.activeSelf);
            return;
        }
        S43_Popup_3 t_Popup = Popup<S43_Popup_3>(p => TestHelpers.Get<GameObject>(p, "m_Open").SetActive(false));
        GameObject t_Shown = Go("password_open");
        Obj_Door t_Door = Door();
        Open("Popup_Password", t_Popup, t_Door.gameObject, t_Shown);
        // 1035: the second dial's zero turns press nothing.
        Dial(t_Popup, 1, 0, 3, 5);
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_Open").activeSelf);
        TestHelpers.Run(1.5f);
        Assert.True(t_Shown.activeSelf && ShownOpen(t_Door));

        // Going through the open door, then 3.1 seconds, saves Stage_43_Clear as "True" and shows
        // the clear popup.
        InGameScene.Tap(t_Door.gameObject);
        TestHelpers.Run(3.1f);
        Assert.Equal(bool.TrueString, DataManager.Shard.Load_Data("Stage_43_Clear"));
        Assert.True(InGameScene.Clear.gameObject.activeSelf);
        Assert.False(t_Over.activeSelf);
    }

    [Fact]
    public void S43_Soil_FourShovelsUncoverTheItem()
    {
        Scene(43, "c4_s7_item_shovel");
        // The buried item's collider starts off.
        Collider2D t_Item = Go("item", true).AddComponent<BoxCollider2D>();
        t_Item.enabled = false;
        List<GameObject> t_Soil = Gos(4, true), t_Dust = Gos(4);
        S43_Soil t_Ground = InGameScene.Place<S43_Soil>("Soil", 0, 0, s => s.Set("m_Item", t_Item).Set("m_SoilList", t_Soil).Set("m_DustList", t_Dust));
        InGameScene.GiveItem("c4_s7_item_shovel");

        // A tap without the shovel leaves the first soil layer in place.
        InGameScene.Tap(t_Ground.gameObject);
        Assert.True(t_Soil[0].activeSelf);
        InGameScene.UseItem("c4_s7_item_shovel");
        // Each shovel tap hides soil layer i and shows dust i. The item stays untappable until the
        // fourth layer is gone.
        for (int i = 0; i < 4; i++)
        {
            Assert.False(t_Item.enabled);
            InGameScene.Tap(t_Ground.gameObject);
            Assert.False(t_Soil[i].activeSelf);
            Assert.True(t_Dust[i].activeSelf);
        }

        Assert.True(t_Item.enabled);
    }

    [Fact]
    public void S43_Altar_Relics_4312_ShowTheWay()
    {
        string[] t_Relics = Enumerable.Range(1, 4).Select(i => "c4_s7_tiem_altar" + i).ToArray();
        Scene(43, t_Relics);
        // Each slot is an active object with a collider, holding a hidden UI2DSprite child;
        // m_ItemList holds the children.
        List<UI2DSprite> t_Slots = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject t_Slot = Go("Slot_" + i, true);
            t_Slot.AddComponent<BoxCollider2D>();
            UI2DSprite t_Item = new GameObject("Item").AddComponent<UI2DSprite>();
            t_Item.transform.SetParent(t_Slot.transform, false);
            t_Item.gameObject.SetActive(false);
            return t_Item;
        }).ToList();
        // The success animator's object starts hidden.
        S43_Popup_2 t_Popup = Popup<S43_Popup_2>(p => { p.Set("m_ItemList", t_Slots); TestHelpers.Get<Animator>(p, "m_Success").gameObject.SetActive(false); });
        GameObject t_A = Go("a"), t_B = Go("b");
        foreach (string r in t_Relics) InGameScene.GiveItem(r);
        Open("Popup_altar", t_Popup, t_A, t_B);

        InGameScene.UseItem("c4_s7_tiem_altar1");
        // Relic 1 goes into slot 1 and shows there.
        t_Popup.Set_Use_Item_1();
        Assert.True(t_Slots[0].gameObject.activeSelf);
        t_Popup.Set_Use_Item_1(); // a filled slot hands its relic back
        // After 2.1 seconds the handed-back relic is out of the slot and in the inventory again.
        TestHelpers.Run(2.1f);
        Assert.False(t_Slots[0].gameObject.activeSelf);
        Assert.True(Has("c4_s7_tiem_altar1"));
        // Slot 1 gets relic 4, slot 2 relic 3, slot 3 relic 1 and slot 4 relic 2.
        int[] t_Order = { 4, 3, 1, 2 };
        for (int i = 0; i < 4; i++)
        {
            InGameScene.UseItem("c4_s7_tiem_altar" + t_Order[i]);
            Press(t_Popup, "Set_Use_Item_" + (i + 1));
        }

        // The right placement fires one _Show, shows both affected objects, turns off every slot's
        // collider and uses up all four relics.
        Assert.Equal("_Show", TestHelpers.Get<Animator>(t_Popup, "m_Success").Triggers.Single());
        Assert.True(t_A.activeSelf && t_B.activeSelf);
        Assert.All(t_Slots, s => Assert.False(s.transform.parent.GetComponent<Collider2D>().enabled));
        Assert.All(t_Relics, r => Assert.False(Has(r)));
    }

    // ---- Stage 44 ----

    [Fact]
    public void S44_SwitchBox_PenThenCoverThenSwitch()
    {
        Scene(44, "c4_s8_Item_pen_4");
        Collider2D t_Cover = Go("Cover", true).AddComponent<BoxCollider2D>();
        // The cover's collider starts off and is turned on by the driver step.
        t_Cover.enabled = false;
        S44_Popup_1 t_Popup = Popup<S44_Popup_1>(p =>
        {
            p.Set("m_Cover_Collider", t_Cover);
            TestHelpers.Get<GameObject>(p, "m_SwitchOn").SetActive(false);
            TestHelpers.Get<GameObject>(p, "m_SwitchOff").SetActive(false);
        });
        // Six world objects; 0, 4 and 5 start shown.
        List<GameObject> t_World = Gos(6);
        t_World[0].SetActive(true);
        t_World[4].SetActive(true);
        t_World[5].SetActive(true);
        InGameScene.GiveItem("c4_s8_Item_pen_4");
        Open("Popup_Switch", t_Popup, t_World.ToArray());
        Func<bool[]> t_Shown = () => t_World.Select(w => w.activeSelf).ToArray();

        // Without the pen selected, Use_Driver leaves the cover locked.
        t_Popup.Use_Driver();
        Assert.False(t_Cover.enabled);
        InGameScene.UseItem("c4_s8_Item_pen_4");
        // With the pen, object 0 swaps for object 1 and the cover can be tapped.
        t_Popup.Use_Driver();
        Assert.True(t_Cover.enabled);
        Assert.Equal(new[] { false, true, false, false, true, true }, t_Shown());
        // Opening the cover hides it and swaps object 1 for object 2.
        t_Popup.Open_Cover();
        Assert.False(t_Cover.gameObject.activeSelf);
        Assert.Equal(new[] { false, false, true, false, true, true }, t_Shown());
        // Switch on shows the popup's m_SwitchOff, swaps object 2 for object 3 and hides object 5.
        t_Popup.Set_SwitchOn();
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_SwitchOff").activeSelf);
        Assert.Equal(new[] { false, false, false, true, true, false }, t_Shown());
        // Switch off brings back the state from just after the cover was opened.
        t_Popup.Set_SwitchOff();
        Assert.Equal(new[] { false, false, true, false, true, true }, t_Shown());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void S44_Key_TapeAndKeyWithTheCoverOffAndTheSwitchOff_ElseTheGameEnds(bool _safe)
    {
        Scene(44, "c4_s8_Item_tape", "c4_s8_Item_key");
        GameObject t_Over = GameOver();
        S44_Popup_2 t_Popup = Popup<S44_Popup_2>(p =>
        {
            TestHelpers.Get<GameObject>(p, "m_Tape").SetActive(false);
            // In the unsafe case the cover and the on switch are both shown.
            TestHelpers.Get<GameObject>(p, "m_Cover").SetActive(!_safe);
            TestHelpers.Get<GameObject>(p, "m_SwitchOn").SetActive(!_safe);
        });
        GameObject t_Key = Go("key", true), t_Tape = Go("tape");
        InGameScene.GiveItem("c4_s8_Item_tape");
        Open("Popup_Key", t_Popup, t_Key, t_Tape);

        if (!_safe)
        {
            // Taking the key with the cover on and the switch on ends the game after 1.1 seconds,
            // and the key is not received.
            t_Popup.Get_Key();
            TestHelpers.Run(1.1f);
            Assert.True(t_Over.activeSelf);
            Assert.False(Has("c4_s8_Item_key"));
            return;
        }
        InGameScene.UseItem("c4_s8_Item_tape");
        // The tape shows both inside the popup and in the room.
        t_Popup.Use_Tape();
        Assert.True(TestHelpers.Get<GameObject>(t_Popup, "m_Tape").activeSelf && t_Tape.activeSelf);
        // Taking the key after the tape puts it in the inventory and hides its popup and world
        // objects.
        t_Popup.Get_Key();
        TestHelpers.Run(1.1f);
        Assert.True(Has("c4_s8_Item_key"));
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_Key").activeSelf || t_Key.activeSelf || t_Over.activeSelf);
    }

    [Fact]
    public void S44_DoorCode_9273_OpensTheDoor_AndAWrongCodeClears()
    {
        Scene(44);
        List<UI2DSprite> t_Nums = Enumerable.Range(0, 4).Select(i => Go("Num_" + i).AddComponent<UI2DSprite>()).ToList();
        S44_Popup_3 t_Popup = Popup<S44_Popup_3>(p => p.Set("m_NumList", t_Nums));
        Obj_Door t_Door = Door();
        Open("Popup_Password", t_Popup, t_Door.gameObject);

        // Typing 0 stores the value 0 but shows image 9 of m_NumImageList.
        Type(t_Popup, "0");
        Assert.Equal(0, List<int>(t_Popup, "m_NumCountList")[0]);
        Assert.Same(List<Sprite>(t_Popup, "m_NumImageList")[9], t_Nums[0].sprite2D);
        // Del removes that digit before the real entry.
        t_Popup.Touch_NumPad_Del();
        Type(t_Popup, "9274");
        // After 1.8 seconds the wrong code 9274 is wiped: no digit shows and the error screen is
        // hidden.
        TestHelpers.Run(1.8f);
        Assert.DoesNotContain(t_Nums, n => n.gameObject.activeSelf);
        Assert.False(TestHelpers.Get<GameObject>(t_Popup, "m_ScreenError").activeSelf);

        Type(t_Popup, "9273");
        // 2.6 seconds lets the right code close the popup and open the door.
        TestHelpers.Run(2.6f);

        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.True(ShownOpen(t_Door));
    }

    // ---- Stage 45 ----

    [Theory]
    [InlineData("right")]
    [InlineData("wrong")]
    [InlineData("late")]
    public void S45_Dials_75945745_StopTheBomb_AWrongCodeOrTheTimeRunningOutEndsTheGame(string _case)
    {
        Scene(45);
        GameObject t_Over = GameOver();
        // The bomb timer starts on an active object; 600 seconds are run before the popup is
        // opened.
        S45_BombTimer t_Bomb = Go("BombTimer", true).AddComponent<S45_BombTimer>();
        TestHelpers.Run(600f, 0.5f);
        // The late case runs 600 more seconds without entering the code, which ends the game.
        if (_case == "late")
        {
            TestHelpers.Run(600f, 0.5f);
            Assert.True(t_Over.activeSelf);
            return;
        }
        S45_Popup_5 t_Popup = Popup<S45_Popup_5>(p => TestHelpers.Get<GameObject>(p, "m_ScreenOpen").SetActive(false));
        Obj_Door t_Door = Door();
        Open("Popup_Password", t_Popup, t_Door.gameObject);
        List<Sprite> t_Digits = List<Sprite>(t_Popup, "m_TimeImageList");
        float t_Min = t_Bomb.Get_Time_Min();
        // The first two time sprites are the tens and ones of the minutes left. Example: 9.5
        // minutes gives index (int)0.95 = 0 and index (int)9.5 = 9.
        Assert.Equal(new[] { t_Digits[(int)(t_Min / 10)], t_Digits[(int)(t_Min % 10)] }, List<UI2DSprite>(t_Popup, "m_TimeList").Take(2).Select(t => t.sprite2D));

        // Eight dials give 75945745, or 75945746 in the wrong case.
        Dial(t_Popup, 7, 5, 9, 4, 5, 7, 4, _case == "right" ? 5 : 6);
        // SolutionCheck is called after the dials to judge the code.
        t_Popup.SolutionCheck();
        TestHelpers.Run(2f);
        Assert.Equal(_case == "right", ShownOpen(t_Door));
        Assert.Equal(_case == "wrong", t_Over.activeSelf);
        if (_case == "right")
        {
            // After a right code, 600 more seconds neither end the game nor change the minutes, so
            // the timer has stopped.
            TestHelpers.Run(600f, 0.5f);
            Assert.False(t_Over.activeSelf);
            Assert.Equal(t_Min, t_Bomb.Get_Time_Min());
        }
    }
}
