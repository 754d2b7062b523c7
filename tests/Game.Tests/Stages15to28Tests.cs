/*
 * Drives stages 15 to 28 through their puzzle components, each test the way a player would play
 * it. Scene builds the stage and resets the shared row position s_X. Obj places each tappable
 * object one spot further along that row. The tests then fill private fields through Set and tap
 * objects, either through InGameScene.Tap or as a timed mouse press and release. They advance time
 * with TestHelpers.Run and read private state back through TestHelpers.Get. Each test therefore
 * has to call Scene before its first Obj, so that its objects start from the row's left end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;

/// <summary>Stages 15 to 28: world puzzles tapped through TouchController, as the player plays them.</summary>
public class Stages15to28Tests
{
    /// <summary>
    /// X position that the next placed object takes. Scene sets it and Obj advances it, so it is
    /// shared by every object placed in one test.
    /// </summary>
    private static float s_X;

    /// <summary>The stage's in-game scene, items known to its data list; world objects then go in a row.</summary>
    private static void Scene(int _stage, params string[] _items)
    {
        // The reset comes before the build, so the stage's scene starts from TestHelpers' reset
        // state and not from objects left by an earlier test.
        TestHelpers.Reset();
        InGameScene.Build(_stage, _items);
        // Restarting at -8 gives every test the same layout: the first object sits at -8, the
        // second at -6.5 and so on.
        s_X = -8f;
    }

    /// <summary>A tappable world object at the next spot of the row.</summary>
    private static T Obj<T>(Action<T> _fill = null, string _name = null) where T : Component
    {
        // Advances first and then places at the old value (s_X - 1.5), so the object lands where
        // s_X stood on entry. The default name is the type's name, and callers pass a name when it
        // must match something, such as an item in the scene's list.
        s_X += 1.5f;
        return InGameScene.Place<T>(_name ?? typeof(T).Name, s_X - 1.5f, 0f, _fill);
    }

    /// <summary>A closed clear door; child 0 is its open look.</summary>
    private static Obj_Door ClearDoor(params GameObject[] _affected)
    {
        // Direction is a non-public nested enum, so its type is fetched by reflection and its
        // value 2 is built with Enum.ToObject rather than written as a literal.
        Type t_Direction = typeof(Obj_Door).GetNestedType("Direction", System.Reflection.BindingFlags.NonPublic);
        Obj_Door t_Door = Obj<Obj_Door>(d => d.Set("direction", Enum.ToObject(t_Direction, 2)).Set("affectedObjs", _affected.ToList()), "Door_Clear");
        // SetParent with false keeps the child's local transform. The tests treat this hidden
        // child at index 0 as the open look and check its activeSelf to see whether the door has
        // opened.
        new GameObject("Open").transform.SetParent(t_Door.transform, false);
        t_Door.transform.GetChild(0).gameObject.SetActive(false);
        return t_Door;
    }

    /// <summary>
    /// Inactive by default, so a puzzle turning the object on is what the tests detect, as with
    /// doors that success reveals. Passing true gives markers that should start visible.
    /// </summary>
    private static GameObject Go(bool _active = false)
    {
        GameObject t_Go = new GameObject();
        t_Go.SetActive(_active);
        return t_Go;
    }

    /// <summary>
    /// Made disabled, so that an enabled Animator afterwards shows that the puzzle started playing
    /// it.
    /// </summary>
    private static Animator Ani() { return TestHelpers.Make<Animator>(null, a => a.enabled = false); }

    /// <summary>
    /// Index i holds the sprite num_i, so a renderer's sprite name tells which digit a puzzle is
    /// showing.
    /// </summary>
    private static List<Sprite> Nums() { return Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("num_" + i)).ToList(); }

    private static void Tap(Component _obj, int _times = 1)
    {
        for (int i = 0; i < _times; i++) InGameScene.Tap(_obj.gameObject);
    }

    /// <summary>A press and a release over the object, one frame of the given length each.</summary>
    private static void Tap(Component _obj, float _dt)
    {
        // Converts the object's world position to screen pixels for an orthographic camera. The
        // offset from the camera is divided by the half-extents (orthographicSize tall, times
        // aspect wide), which gives the range -1..1. Adding 1 gives 0..2, and multiplying by half
        // the screen gives pixels. For example, an object level with the camera maps to
        // Screen.width/2, and one at the right edge (p.x = orthographicSize*aspect) maps to
        // Screen.width.
        Camera t_Cam = Camera.main;
        Vector3 p = _obj.transform.position - t_Cam.transform.position;
        float x = (p.x / (t_Cam.orthographicSize * t_Cam.aspect) + 1f) * Screen.width / 2f, y = (p.y / t_Cam.orthographicSize + 1f) * Screen.height / 2f;
        // The press and the release each get their own frame, so code that polls the mouse per
        // frame sees the button down and then up, not both in one frame.
        Input.PressMouse(x, y);
        TestHelpers.Run(_dt, _dt);
        Input.ReleaseMouse(x, y);
        TestHelpers.Run(_dt, _dt);
    }

    /// <summary>The success animation has played: its end event shows the door.</summary>
    private static void AssertDoor(MonoBehaviour _puzzle, GameObject _door)
    {
        // The door must still be hidden while the success animation plays. It appears only once
        // SuccessAni_End runs, which SendMessage reaches by name, and after that the popup flag
        // must be clear.
        Assert.True(TestHelpers.Get<Animator>(_puzzle, "m_SuccessAni").enabled);
        Assert.False(_door.activeSelf);
        _puzzle.SendMessage("SuccessAni_End");
        Assert.True(_door.activeSelf);
        Assert.False(Common.Shared.m_isPopupAni);
    }

    // ---- Stage 15 ----
    [Fact]
    public void S15_ButtonsOneThreeFour_ShowAllIndicatorsAndOpenTheClearDoor()
    {
        Scene(15);
        Obj_Door t_Door = ClearDoor();
        // Hidden up front so AssertDoor can see the puzzle reveal it.
        t_Door.gameObject.SetActive(false);
        S15_BasePuzzle t_Puzzle = TestHelpers.Make<S15_BasePuzzle>(null, p => p.Set("m_TextAniList", new List<Animator> { Ani(), Ani(), Ani(), Ani() }).Set("m_SuccessAni", Ani()).Set("m_Door", t_Door.gameObject));
        var t_Buttons = Enumerable.Range(1, 4).Select(i => Obj<S15_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOn", Go()).Set("m_Index", i))).ToList();

        Tap(t_Buttons[0]);
        Tap(t_Buttons[1]); // refused while the first press's check is pending
        TestHelpers.Run(0.6f);
        // After the first press's check, only the first entry has turned false. Buttons 3 and 4
        // follow the same press-then-wait pattern.
        Assert.Equal(new[] { false, true, true, true }, TestHelpers.Get<List<bool>>(t_Puzzle, "m_TextAniCheckList"));
        Tap(t_Buttons[2]);
        TestHelpers.Run(0.6f);
        Tap(t_Buttons[3]);
        TestHelpers.Run(0.6f);
        AssertDoor(t_Puzzle, t_Door.gameObject);

        // Stage 15's clear door needs no key: the tap opens it.
        Tap(t_Door);
        Assert.True(t_Door.transform.GetChild(0).gameObject.activeSelf);
    }

    // ---- Stage 16 ----
    [Fact]
    public void S16_StonesInTurn_UncoverTheKey_TheKeyInUseOpensTheClearDoor()
    {
        Scene(16, "c2_s7_item_key");
        // The door's Animator is passed as an affected object, and the key use is expected to
        // enable it.
        GameObject t_DoorAni = TestHelpers.Make<Animator>(null, a => a.enabled = false).gameObject;
        Obj_Door t_Door = ClearDoor(t_DoorAni);
        Obj_Item t_Key = Obj<Obj_Item>(null, "c2_s7_item_key");
        // The key starts untappable, and each stone in turn is meant to make the next collider in
        // the chain tappable.
        Collider2D t_Next = t_Key.GetComponent<Collider2D>();
        t_Next.enabled = false;
        var t_Stones = new List<S16_Stone>();
        // The stones are built back to front, each pointing at the collider made before it, and
        // inserted at the front so that t_Stones[0] is the first to tap. Trace: stone A points at
        // the key, B points at A, and C points at B. Only C keeps its collider enabled (i == 2),
        // and the list ends as C, B, A.
        for (int i = 0; i < 3; i++)
        {
            // A per-iteration copy, so the fill lambda sees this round's collider even if it runs
            // after t_Next has moved on to the new stone.
            Collider2D t_NextObj = t_Next;
            t_Stones.Insert(0, Obj<S16_Stone>(s => s.Set("m_Animator", Ani()).Set("m_NextObj", t_NextObj)));
            t_Next = t_Stones[0].GetComponent<Collider2D>();
            if (i < 2) t_Next.enabled = false;
        }

        Tap(t_Door); // no key in use: refused
        Tap(t_Stones[1]); // not uncovered yet
        // Stone B is still covered, so its Animator must not have started.
        Assert.False(TestHelpers.Get<Animator>(t_Stones[1], "m_Animator").enabled);
        foreach (S16_Stone t_Stone in t_Stones) Tap(t_Stone);
        Assert.All(t_Stones, s => Assert.False(s.GetComponent<Collider2D>().enabled));
        Tap(t_Key);
        // The wait covers the pickup before the inventory is checked.
        TestHelpers.Run(1.1f); // the pickup animation
        Assert.Equal("c2_s7_item_key", InGameScene.Inventory.m_SlotList[0].Get_ItemName());

        InGameScene.UseItem("c2_s7_item_key");
        Tap(t_Door);
        // The first tap with the key in use starts the affected Animator and consumes the key. A
        // second tap is needed to show the open look.
        Assert.True(t_DoorAni.GetComponent<Animator>().enabled);
        Assert.True(InGameScene.Inventory.m_SlotList[0].Get_IsEmpty());
        Tap(t_Door);
        Assert.True(t_Door.transform.GetChild(0).gameObject.activeSelf);
    }

    // ---- Stage 17 ----
    [Fact]
    public void S17_ButtonTwoNineteenTimesInARow_OpensTheDoor()
    {
        Scene(17);
        GameObject t_Door = Go(), t_Close = Go(true), t_Open = Go();
        S17_BasePuzzle t_Puzzle = TestHelpers.Make<S17_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_Close", t_Close).Set("m_Open", t_Open));
        var t_Buttons = Enumerable.Range(1, 4).Select(i => Obj<S17_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOn", Go()).Set("m_Index", i))).ToList();

        // Button index 2 is pressed 18 times, then button 1 breaks the run. The next single press
        // starts a new count at 1, so 18 more presses make 19 in a row and only then open the
        // door.
        Tap(t_Buttons[1], 18);
        Tap(t_Buttons[0]); // another button starts the count over
        Tap(t_Buttons[1]);
        Assert.False(t_Open.activeSelf);
        Tap(t_Buttons[1], 18);
        Assert.True(t_Open.activeSelf);
        Assert.False(t_Close.activeSelf);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 18 ----
    [Fact]
    public void S18_LeverSpinsUntilZeroZeroZero_OpensTheDoor()
    {
        Scene(18);
        // A fixed seed makes the reels' random landings repeat from run to run.
        UnityEngine.Random.InitState(18);
        GameObject t_Door = Go(), t_Item = Go();
        // Each reel is five bare transforms, and each call builds a fresh list.
        Func<List<Transform>> t_Reel = () => Enumerable.Range(0, 5).Select(i => new GameObject().transform).ToList();
        S18_SlotPuzzle t_Slot = TestHelpers.Make<S18_SlotPuzzle>(null, p => p.Set("m_Slot_1", t_Reel()).Set("m_Slot_2", t_Reel()).Set("m_Slot_3", t_Reel())
            .Set("m_Item", t_Item).Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_EffectAni", Ani()));
        S18_Lever t_Lever = Obj<S18_Lever>(l => l.Set("m_BasePuzzle", t_Slot).Set("m_ButtonOff", Go(true)).Set("m_ButtonOn", Go()));

        int[] t_Cur = null;
        // At most 40 pulls, stopping once the puzzle reports success, and each pull gets 8 s in
        // 0.05 s steps to spin out.
        for (int i = 0; i < 40 && !TestHelpers.Get<bool>(t_Slot, "m_isSuccees"); i++)
        {
            Tap(t_Lever);
            TestHelpers.Run(8f, 0.05f);
            // The reels' landing, as the spin drew it.
            t_Cur = new[] { 1, 2, 3 }.Select(n => TestHelpers.Get<int>(t_Slot, "m_Cur_Slot_" + n + "_Index")).ToArray();
            // Whenever all three reels land on 1, the item must show.
            if (t_Cur.All(c => c == 1)) Assert.True(t_Item.activeSelf);
        }
        // The loop ended on success, so the last landing read must be 0, 0, 0.
        Assert.Equal(new[] { 0, 0, 0 }, t_Cur);
        Assert.False(TestHelpers.Get<List<Transform>>(t_Slot, "m_Slot_2")[3].gameObject.activeSelf);
        AssertDoor(t_Slot, t_Door);
    }

    // ---- Stage 19 ----
    [Fact]
    public void S19_Dials1953_OpenTheDoor()
    {
        // The stage starts with its coins in the inventory.
        Scene(19, "c2_s8_item_coin_0938", "c2_s8_item_coin_3273", "c2_s8_item_coin_5729", "c2_s8_item_coin_7279", "c2_s8_item_coin_9041", "c2_s8_item_coin");
        GameObject t_Door = Go();
        // The dials start at digit 0 and each tap advances one digit. The taps below give 1, 9, 5,
        // 2.
        S19_BasePuzzle t_Puzzle = TestHelpers.Make<S19_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_NumSpriteList", Nums()));
        var t_Dials = Enumerable.Range(0, 4).Select(i => Obj<S19_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_NumSprite", TestHelpers.Make<SpriteRenderer>()).Set("m_SlotIndex", i))).ToList();

        Assert.Equal("c2_s8_item_coin", InGameScene.Inventory.m_SlotList[5].Get_ItemName());
        Tap(t_Dials[0], 1);
        Tap(t_Dials[1], 9);
        Tap(t_Dials[2], 5);
        Tap(t_Dials[3], 2);
        Assert.False(TestHelpers.Get<Animator>(t_Puzzle, "m_SuccessAni").enabled);
        // One more tap moves the last dial from 2 to 3, making 1953. That completes the code and
        // shows num_3.
        Tap(t_Dials[3]);
        Assert.Equal("num_3", TestHelpers.Get<SpriteRenderer>(t_Dials[3], "m_NumSprite").sprite.name);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 20 ----
    [Fact]
    public void S20_StopwatchStoppedInsideTheWindow_OpensTheDoor_OutsideItResets()
    {
        Scene(20);
        const float dt = 1f / 16f; // two frames to each 0.1 s real-time tick
        GameObject t_Door = Go(), t_Start = Go(true), t_Stop = Go();
        S20_BasePuzzleButton t_Button = Obj<S20_BasePuzzleButton>(b => b.Set("m_Start", t_Start).Set("m_Stop", t_Stop));
        S20_BasePuzzle t_Puzzle = TestHelpers.Make<S20_BasePuzzle>(null, p => p.Set("m_S20_BasePuzzleButton", t_Button).Set("m_SuccessAni", Ani()).Set("m_Door", t_Door)
            .Set("m_NumSpriteList", Nums()).Set("m_NumList", new List<SpriteRenderer> { TestHelpers.Make<SpriteRenderer>(), TestHelpers.Make<SpriteRenderer>() }));
        // The button and the puzzle reference each other, so the button is placed first and linked
        // once the puzzle exists.
        t_Button.Set("m_BasePuzzle", t_Puzzle);
        Action<float> t_StartThenStopAfter = _seconds =>
        {
            // Start and stop use the timed press, so the stopwatch runs on frames of length dt
            // between them. The 0.5 s afterwards lets the result settle.
            Tap(t_Button, dt);
            TestHelpers.Run(_seconds, dt);
            Tap(t_Button, dt);
            TestHelpers.Run(0.5f, dt);
        };

        // Each tick adds one frame's time: 50 ticks in 6.25 s make 3.125, past the window.
        t_StartThenStopAfter(6.25f);
        // A stop outside the window resets everything: the start look returns, the time is zeroed
        // and no popup plays.
        Assert.True(t_Start.activeSelf);
        Assert.Equal(0f, TestHelpers.Get<float>(t_Puzzle, "m_curTime"));
        Assert.False(Common.Shared.m_isPopupAni);

        // 48 ticks make 3.0.
        t_StartThenStopAfter(6f);
        Assert.Equal(3f, TestHelpers.Get<float>(t_Puzzle, "m_curTime"));
        // The first digit renderer shows the whole seconds of 3.0.
        Assert.Equal("num_3", TestHelpers.Get<List<SpriteRenderer>>(t_Puzzle, "m_NumList")[0].sprite.name);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 21 ----
    [Fact]
    public void S21_BellsInOrder_OpenTheDoor_AWrongBellStartsOver()
    {
        Scene(21);
        GameObject t_Door = Go();
        var t_Colliders = new List<Collider2D>();
        S21_BasePuzzle t_Puzzle = TestHelpers.Make<S21_BasePuzzle>(null, p => p.Set("m_BellList", t_Colliders).Set("m_SuccessAni", Ani()).Set("m_Door", t_Door));
        var t_Bells = Enumerable.Range(0, 7).Select(i => Obj<S21_BasePuzzleButton>(b => { b.gameObject.AddComponent<Animator>(); b.Set("m_BasePuzzle", t_Puzzle).Set("m_Index", i); })).ToList();
        // The puzzle already holds this same list, so filling it after the bells exist is enough
        // for the puzzle to see their colliders.
        t_Colliders.AddRange(t_Bells.Select(b => b.GetComponent<Collider2D>()));

        foreach (int i in new[] { 6, 1, 2, 0 }) Tap(t_Bells[i]);
        // Bell 0 arrives out of turn after 6, 1, 2, so progress drops back to the start.
        Assert.Equal(0, TestHelpers.Get<int>(t_Puzzle, "m_Index"));
        foreach (int i in new[] { 6, 1, 2, 3, 4, 5, 0 }) Tap(t_Bells[i]);
        // On success the bells' colliders are all disabled, and the last bell rung gets the _Play
        // trigger.
        Assert.Contains("_Play", t_Bells[0].GetComponent<Animator>().Triggers);
        Assert.All(t_Colliders, c => Assert.False(c.enabled));
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 22 ----
    [Fact]
    public void S22_Code2735_OpensTheDoorAndFreezesTheSwitch()
    {
        Scene(22);
        GameObject t_Door = Go(), t_On = Go();
        S22_BasePuzzle t_Puzzle = TestHelpers.Make<S22_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_NumSpriteList", Nums()));
        var t_Slots = Enumerable.Range(0, 4).Select(i => Obj<S22_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_NumSprite", TestHelpers.Make<SpriteRenderer>()).Set("m_SlotIndex", i))).ToList();
        S22_SwitchButton t_Switch = Obj<S22_SwitchButton>(b => b.Set("m_S22_BasePuzzle", t_Puzzle).Set("m_On", t_On));

        // The switch is turned on before entering the digits 2, 7, 3, 5.
        Tap(t_Switch);
        Assert.True(t_On.activeSelf);
        Tap(t_Slots[0], 2);
        Tap(t_Slots[1], 7);
        Tap(t_Slots[2], 3);
        Tap(t_Slots[3], 5);
        AssertDoor(t_Puzzle, t_Door);
        // After success, tapping the switch and a slot changes nothing: the switch stays on and
        // slot 3 still holds 5.
        Tap(t_Switch);
        Tap(t_Slots[3]);
        Assert.True(t_On.activeSelf);
        Assert.Equal(5, TestHelpers.Get<int>(t_Slots[3], "m_NumIndex"));
    }

    // ---- Stage 23 ----
    [Fact]
    public void S23_Code5293_OpensTheDoor()
    {
        Scene(23);
        GameObject t_Door = Go();
        BoxCollider2D t_Collider = TestHelpers.Make<BoxCollider2D>();
        S23_BasePuzzle t_Puzzle = TestHelpers.Make<S23_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_Collider", t_Collider).Set("m_NumSpriteList", Nums()));
        var t_Slots = Enumerable.Range(0, 4).Select(i => Obj<S23_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_NumSprite", TestHelpers.Make<SpriteRenderer>()).Set("m_ButtonOn", Go()).Set("m_SlotIndex", i))).ToList();

        Tap(t_Slots[0], 5);
        Tap(t_Slots[1], 2);
        Tap(t_Slots[2], 9);
        Tap(t_Slots[3], 3);
        // Success disables the puzzle's collider.
        Assert.False(t_Collider.enabled);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 24 ----
    [Fact]
    public void S24_SlotsInOrder23041_OpenTheDoor_AWrongOrderBlanksThem()
    {
        Scene(24);
        GameObject t_Door = Go();
        BoxCollider2D t_Collider = TestHelpers.Make<BoxCollider2D>();
        var t_Slots = new List<S24_BasePuzzleButton>();
        // The list is passed empty and filled afterwards, and the puzzle sees the filled list
        // because it is the same instance.
        S24_BasePuzzle t_Puzzle = TestHelpers.Make<S24_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_Collider", t_Collider)
            .Set("m_NumSpriteList", Nums()).Set("m_S24_BasePuzzleButtonList", t_Slots));
        t_Slots.AddRange(Enumerable.Range(0, 5).Select(i => Obj<S24_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_NumSprite", TestHelpers.Make<SpriteRenderer>()).Set("m_ButtonOn", Go()).Set("m_SlotIndex", i))));
        Func<S24_BasePuzzleButton, SpriteRenderer> t_Num = b => TestHelpers.Get<SpriteRenderer>(b, "m_NumSprite");

        foreach (var t_Slot in t_Slots) Tap(t_Slot);
        // Each slot shows the order of its press, so the fifth press leaves num_5 on slot 4. That
        // order is wrong, and 0.6 s later every slot is blanked to num_0.
        Assert.Equal("num_5", t_Num(t_Slots[4]).sprite.name);
        TestHelpers.Run(0.6f);
        Assert.All(t_Slots, b => Assert.Equal("num_0", t_Num(b).sprite.name));

        foreach (int i in new[] { 2, 3, 0, 4, 1 }) Tap(t_Slots[i]);
        TestHelpers.Run(0.6f);
        Assert.False(t_Collider.enabled);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 25 ----
    [Fact]
    public void S25_Guess538_OpensTheDoor_AWrongGuessShowsStrikesAndBalls()
    {
        Scene(25);
        GameObject t_Door = Go(), t_Out = Go();
        List<GameObject> t_Strikes = new List<GameObject> { Go(), Go(), Go() }, t_Balls = new List<GameObject> { Go(), Go(), Go() };
        S25_BasePuzzle t_Puzzle = TestHelpers.Make<S25_BasePuzzle>(null, p => p.Set("m_Out", t_Out).Set("m_SuccessAni", Ani()).Set("m_Door", t_Door)
            .Set("m_NumSpriteList", Nums()).Set("m_StrikeList", t_Strikes).Set("m_BallList", t_Balls));
        var t_Digits = Enumerable.Range(0, 3).Select(i => Obj<S25_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_NumSprite", TestHelpers.Make<SpriteRenderer>()).Set("m_SlotIndex", i))).ToList();
        S25_SuccessButton t_Check = Obj<S25_SuccessButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOff", Go(true)).Set("m_ButtonOn", Go()));

        Tap(t_Digits[0], 3);
        Tap(t_Digits[1], 5);
        Tap(t_Digits[2], 8);
        Tap(t_Check);
        // The guess 358 against the answer 538 gives one strike (8 in the last place) and two
        // balls (3 and 5 both present, in the wrong places).
        Assert.Equal(1, t_Strikes.Count(g => g.activeSelf));
        Assert.Equal(2, t_Balls.Count(g => g.activeSelf));

        Tap(t_Digits[0], 2);  // 3 → 5
        Tap(t_Digits[1], 8);  // 5 → 9 → 0 → 3
        Assert.False(t_Out.activeSelf);
        Tap(t_Check);
        // The right guess shows m_Out before the door's success animation.
        Assert.True(t_Out.activeSelf);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 26 ----
    [Fact]
    public void S26_ButtonsInOrder_OpenTheDoor_AWrongOrderResets()
    {
        Scene(26);
        GameObject t_Door = Go();
        var t_Buttons = new List<S26_BasePuzzleButton>();
        S26_BasePuzzle t_Puzzle = TestHelpers.Make<S26_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door).Set("m_ButtonList", t_Buttons));
        t_Buttons.AddRange(Enumerable.Range(0, 9).Select(i => Obj<S26_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_Index", i).Set("m_ButtonOn", Go()))));
        Func<S26_BasePuzzleButton, bool> t_Lit = b => TestHelpers.Get<GameObject>(b, "m_ButtonOn").activeSelf;

        // A wrong order lights every button, and 0.6 s later all of them go dark again.
        foreach (var t_Button in t_Buttons) Tap(t_Button);
        Assert.All(t_Buttons, b => Assert.True(t_Lit(b)));
        TestHelpers.Run(0.6f);
        Assert.All(t_Buttons, b => Assert.False(t_Lit(b)));

        foreach (int i in new[] { 4, 3, 2, 7, 0, 8, 5, 6, 1 }) Tap(t_Buttons[i]);
        AssertDoor(t_Puzzle, t_Door);
    }

    // ---- Stage 27 ----
    [Fact]
    public void S27_ButtonsOneThreeFive_OpenAllDoors_ClosingOneHidesTheExit()
    {
        Scene(27);
        GameObject t_Door = Go();
        var t_DoorAnis = new List<Animator> { Ani(), Ani(), Ani(), Ani(), Ani() };
        // m_SuccessAni is a list of five door Animators here, not a single one, so AssertDoor is
        // not used.
        S27_BasePuzzle t_Puzzle = TestHelpers.Make<S27_BasePuzzle>(null, p => p.Set("m_Door", t_Door).Set("m_SuccessAni", t_DoorAnis));
        var t_Buttons = Enumerable.Range(0, 6).Select(i => Obj<S27_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_Index", i).Set("m_ButtonOn", Go(true)))).ToList();

        // Buttons 1, 3 and 5 start with their on markers showing. After pressing them and waiting,
        // every door's last trigger must be _Open and the exit shows.
        Tap(t_Buttons[1]);
        Tap(t_Buttons[3]);
        Tap(t_Buttons[5]);
        TestHelpers.Run(0.6f);
        Assert.All(t_DoorAnis, a => Assert.Equal("_Open", a.Triggers.Last()));
        Assert.True(t_Door.activeSelf);

        // Pressing button 0 then hides the exit again.
        Tap(t_Buttons[0]);
        Assert.False(t_Door.activeSelf);
    }

    // ---- Stage 28 ----
    [Fact]
    public void S28_Switches34678On_OpenTheDoor()
    {
        Scene(28);
        GameObject t_Door = Go();
        S28_BasePuzzle t_Puzzle = TestHelpers.Make<S28_BasePuzzle>(null, p => p.Set("m_SuccessAni", Ani()).Set("m_Door", t_Door));
        var t_Switches = Enumerable.Range(0, 9).Select(i => Obj<S28_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_Index", i).Set("m_ButtonOn", Go()))).ToList();

        // Tapping 0, 3, 4, 6, 7, 8 leaves switch 0 on as well, so the set is not yet right.
        // Tapping switch 0 again leaves only 3, 4, 6, 7, 8 on, which succeeds.
        foreach (int i in new[] { 0, 3, 4, 6, 7, 8 }) Tap(t_Switches[i]);
        Assert.False(t_Puzzle.Get_IsSuccess());
        Tap(t_Switches[0]);
        AssertDoor(t_Puzzle, t_Door);
    }
}
