/*
 * Drives stage puzzles 56 to 66 through the same entry points a player uses and checks what each
 * puzzle switches on or off. Each test starts with Begin, which resets the shared static test
 * state and builds the stage. Popup builds the popup hidden under the UI root, and Open places its
 * world object and taps it. Items go in with GiveItem and must then be put in hand with UseItem
 * before the action that uses them. Press calls the popup's button handlers by reflection.
 * TestHelpers.Run advances time so that delayed steps finish before the asserts read the
 * GameObjects and fields they changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static InGameScene;

/// <summary>
/// Stage puzzles 56 to 66, each started as the player starts it: a popup opened by tapping its world
/// object, a world object tapped, items given and used through the inventory, buttons pressed by
/// calling the handlers they name, frames run.
/// </summary>
public class Stages56to66Tests
{
    // ---- scene parts: popups hidden under the UI root as the scene holds them, openers in the room ----

    private static void Begin(int stage, params string[] items)
    {
        // Reset comes before Build, so each stage is built only after the reset. The item names
        // passed to Build do not put anything in the inventory: tests still call GiveItem before
        // using an item.
        TestHelpers.Reset();
        InGameScene.Build(stage, items);
    }

    /// <summary>The popup, hidden under the UI root, its unset fields filled as the scene holds them (lists of listSize); the fill then sets the rest.</summary>
    private static T Popup<T>(int listSize, Action<T> fill = null) where T : UI_Popup_Base
    {
        // Go makes an inactive object by default, so the popup is created under an inactive parent
        // and is never shown while Auto and the fill run.
        GameObject t_Hidden = Go("Hidden");
        // The Animator is added before the caller's fill runs, so the fill, and any popup code
        // that looks for one, finds it already there.
        T t_Popup = TestHelpers.Auto<T>(typeof(T).Name, listSize, p => { p.gameObject.AddComponent<Animator>(); fill?.Invoke(p); }, t_Hidden.transform);
        // The popup is deactivated itself before it is moved out of the inactive parent, so it
        // stays hidden under the UI root until Open's tap shows it.
        t_Popup.gameObject.SetActive(false);
        // Passing false keeps the popup's local position, rotation and scale as they were, rather
        // than keeping its world placement.
        t_Popup.transform.SetParent(InGameScene.UIRoot, false);
        return t_Popup;
    }

    /// <summary>Places the popup's world object and taps it; the popup shows.</summary>
    private static Obj_Popup Open(string name, UI_Popup_Base popup, params GameObject[] affected)
    {
        // affectedObjs keeps the order of the arguments. The tests rely on that order, because
        // popups act on these objects by index, for example t_Room[0] and t_Room[1].
        Obj_Popup t_Opener = InGameScene.Place<Obj_Popup>(name, 0, 0, o => o.Set("m_UI_Popup_Base", popup).Set("affectedObjs", affected.ToList()));
        InGameScene.Tap(t_Opener.gameObject);
        // Every Open call stops the test right here if the tap did not show the popup, so later
        // failures are never caused by a popup that never opened.
        Assert.True(popup.gameObject.activeSelf);
        return t_Opener;
    }

    /// <summary>A clear door in the room, its door animation in affectedObjs[0]; child 0 is the open door.</summary>
    private static Obj_Door Door(bool locked, params GameObject[] affected)
    {
        // The tests expect Get_IsPuzzle_UnLock to read true while a locked door's puzzle still
        // holds it, and false once the puzzle is solved.
        return InGameScene.Door("Door_Clear", 2, 3, 0, 1, d => d.Set("m_isPuzzleLock", locked).Set("affectedObjs", affected.ToList()));
    }

    /// <summary>A world object in the room; its own collider is the one it switches off once used.</summary>
    private static Obj_ActiveChild World(string name, float x, float y, bool activeChild, params GameObject[] affected)
    {
        // The object's own collider is the only entry of m_ObjColliderOffList, so Tappable(obj)
        // afterwards tells whether using it switched that collider off.
        return InGameScene.Place<Obj_ActiveChild>(name, x, y, c => c.Set("b_activeChild", activeChild).Set("affectedObjs", affected.ToList())
            .Set("m_ObjColliderOffList", new List<Collider2D> { c.GetComponent<Collider2D>() }));
    }

    /// <summary>
    /// Reads the first Collider2D. An object with none throws NullReferenceException, so tests add
    /// a BoxCollider2D to plain objects before passing them here.
    /// </summary>
    private static bool Tappable(Component c) { return c.GetComponent<Collider2D>().enabled; }

    private static GameObject Go(string name, bool active = false)
    {
        // A new GameObject starts active, and the next step applies the requested state. Scene
        // objects are therefore hidden unless a test asks otherwise.
        GameObject t_Go = new GameObject(name);
        t_Go.SetActive(active);
        return t_Go;
    }

    /// <summary>
    /// Names the objects obj_0 to obj_(n-1), all in the same state. Tests then flip single entries,
    /// such as t_Room[4], to build a mixed starting room.
    /// </summary>
    private static List<GameObject> Gos(int n, bool active = false) { return Enumerable.Range(0, n).Select(i => Go("obj_" + i, active)).ToList(); }

    /// <summary>An animator the scene keeps off until something starts it.</summary>
    private static Animator Ani(string name)
    {
        Animator t_Ani = Go(name, true).AddComponent<Animator>();
        // The object stays active while only the Animator is disabled, so asserting enabled shows
        // whether the puzzle started the animation.
        t_Ani.enabled = false;
        return t_Ani;
    }


    /// <summary>
    /// Reads a field by name, including private popup fields, and casts it to V. The tests use it
    /// to reach the popup's inner objects, sprites, colliders and counters.
    /// </summary>
    private static V Part<V>(object popup, string field) { return TestHelpers.Get<V>(popup, field); }

    /// <summary>Hides what the fields name: an object, a component's object, or each one of a list.</summary>
    private static void Hide(object popup, params string[] fields)
    {
        foreach (string f in fields)
        {
            object v = Part<object>(popup, f);
            // A list field is hidden element by element; any other value is treated as a single
            // object.
            foreach (object o in v is IList l ? l.Cast<object>() : new[] { v })
                (o as GameObject ?? ((Component)o).gameObject).SetActive(false);
        }
    }

    /// <summary>Takes the item in hand from the inventory, as the player does.</summary>
    private static void Hold(string item)
    {
        // Both calls are needed. Given items only sit in the inventory, and a world object or
        // popup acts only on the item put in hand by UseItem.
        InGameScene.GiveItem(item);
        InGameScene.UseItem(item);
    }

    private static void TapWith(Component obj, string item)
    {
        Hold(item);
        InGameScene.Tap(obj.gameObject);
    }

    /// <summary>Presses the buttons whose handlers are named.</summary>
    private static void Press(object popup, params string[] handlers)
    {
        foreach (string h in handlers)
        {
            // GetMethod finds only a public method with that exact name. An unknown name gives
            // null, and the Invoke then throws, which fails the test.
            popup.GetType().GetMethod(h).Invoke(popup, null);
            // Each press is followed by 0.02 s of frames, so a long key sequence still runs frames
            // between presses, just as separate taps would.
            TestHelpers.Run(0.02f);
        }
    }

    /// <summary>Types keys on Touch_NumPad_&lt;char&gt;.</summary>
    private static void Type(object popup, string keys) { Press(popup, keys.Select(c => "Touch_NumPad_" + c).ToArray()); }

    /// <summary>Turns dial i (Touch_NumPad_i+1) the given number of times.</summary>
    private static void Dial(object popup, params int[] turns)
    {
        // Dial(2, 8, 6, 4) presses _1 twice, _2 eight times, _3 six times and _4 four times. A
        // zero presses nothing, so Dial(0, 0, 0, 1) presses only _4 once.
        for (int i = 0; i < turns.Length; i++) Press(popup, Enumerable.Repeat("Touch_NumPad_" + (i + 1), turns[i]).ToArray());
    }

    // ---- the clear doors that take a key ----

    [Theory]
    [InlineData(56, "c6_s2_item_boxkey")]
    [InlineData(57, "c6_s2_item_boxkey")]
    [InlineData(59, "c6_s6_item_emerald")]
    [InlineData(61, "c6_s8_item_key")]
    public void KeyDoor_OpensWithTheStagesKey_AndClearsTheStage(int stage, string key)
    {
        // The theory runs once per stage with that stage's key, and the door flow is the same for
        // all four.
        Begin(stage, key);
        Animator t_DoorAni = Ani("door_ani");
        GameObject t_Light = Go("light");
        // The door's affectedObjs are the animation first and a light second. The final assert
        // checks that the animation starts and the light goes off.
        Obj_Door t_Door = Door(false, t_DoorAni.gameObject, t_Light);
        InGameScene.GiveItem(key);
        InGameScene.Tap(t_Door.gameObject);
        // The key is only in the inventory, not in hand, so two taps must not open the door.
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(ShownOpen(t_Door));

        InGameScene.UseItem(key);
        // With the key in hand, one tap takes the key away without yet showing the door open.
        InGameScene.Tap(t_Door.gameObject);
        Assert.False(Has(key));
        // The tap after the key is spent opens the door, which shows child 0, starts the animator
        // and hides the light.
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(ShownOpen(t_Door) && t_DoorAni.enabled && !t_Light.activeSelf);
        InGameScene.Tap(t_Door.gameObject);
        // A last tap on the open door, then 3 s of frames, lets the clear run until the next stage
        // is recorded as open.
        TestHelpers.Run(3f);

        // For stage 56 this reads "Stage_57_Open". bool.TrueString is "True", so the saved value
        // must be that exact text.
        Assert.Equal(bool.TrueString, DataManager.Shard.Load_Data("Stage_" + (stage + 1) + "_Open"));
    }

    // ---- Stage 56 ----

    [Fact]
    public void S56_Doll_TakesTheSkein_AndChangesItsFace()
    {
        Begin(56, "c6_s3_item_skein_2");
        // m_Face_2 starts hidden, so its trigger and visibility changes can be checked.
        S56_Popup_1 t_Popup = Popup<S56_Popup_1>(0, p => Hide(p, "m_Face_2"));
        Animator t_Eyes = Ani("eyes"), t_Mouth = Ani("mouth");
        GameObject t_Cotton = Go("cotton", true);
        InGameScene.GiveItem("c6_s3_item_skein_2");
        // The doll's affectedObjs are, in order, eyes, cotton and mouth. After the skein, the two
        // animators start and the cotton hides.
        Open("Popup_doll", t_Popup, t_Eyes.gameObject, t_Cotton, t_Mouth.gameObject);

        // Use_Item with nothing in hand must leave the second face hidden.
        t_Popup.Use_Item();
        Assert.False(Part<Animator>(t_Popup, "m_Face_2").gameObject.activeSelf);
        InGameScene.UseItem("c6_s3_item_skein_2");
        t_Popup.Use_Item();
        // With the skein in hand, the second face receives the "_Show" trigger.
        Assert.Contains("_Show", Part<Animator>(t_Popup, "m_Face_2").Triggers);
        // The popup closes and the room changes happen only after a delay, so 1.5 s of frames runs
        // before they are checked.
        TestHelpers.Run(1.5f);

        Assert.True(t_Eyes.enabled && t_Mouth.enabled && !t_Cotton.activeSelf);
        Assert.False(t_Popup.gameObject.activeSelf);
        Assert.False(Has("c6_s3_item_skein_2"));
    }

    [Fact]
    public void S56_Bowl_ThreeCheesesBringTheMouseOut_AndShowTheKey()
    {
        // The cheeses are used in the order 2, 3, 1. The smoke triggers still come out as
        // _Smoke_1, _2, _3, so they follow how many cheeses went in, not which cheese.
        string[] t_Cheeses = { "c6_s3_item_cheese_2", "c6_s3_item_cheese_3", "c6_s3_item_cheese_1" };
        Begin(56, t_Cheeses);
        // listSize 3 gives m_CheeseList three entries, all hidden here. Each one must be shown by
        // the end.
        S56_Popup_2 t_Popup = Popup<S56_Popup_2>(3, p => Hide(p, "m_Key", "m_CheeseList"));
        Animator t_Smoke = Ani("smoke"), t_Mouse = Ani("mouse");
        GameObject t_Hole = Go("hole", true);
        foreach (string c in t_Cheeses) InGameScene.GiveItem(c);
        Open("Popup_Bowl", t_Popup, t_Smoke.gameObject, t_Mouse.gameObject, t_Hole);

        foreach (string c in t_Cheeses)
        {
            InGameScene.UseItem(c);
            t_Popup.Use_Item();
        }

        Assert.Equal(new[] { "_Smoke_1", "_Smoke_2", "_Smoke_3" }, t_Smoke.Triggers);
        // After the third cheese the mouse gets "_Ready" and then "_Move", and the hole object is
        // hidden.
        Assert.Equal(new[] { "_Ready", "_Move" }, t_Mouse.Triggers);
        Assert.False(t_Hole.activeSelf);
        Assert.True(Part<GameObject>(t_Popup, "m_Key").activeSelf);
        Assert.All(Part<List<GameObject>>(t_Popup, "m_CheeseList"), c => Assert.True(c.activeSelf));
    }

    [Fact]
    public void S56_Tongs_EachPairPicksUpTheNext()
    {
        Begin(56, "c6_s3_item_tongs_1", "c6_s3_item_tongs_2", "c6_s3_item_tongs_3");
        // Both pickups are placed world items named after the items they give. The third tongs
        // item sits in the object called t_Scone.
        Obj_Item t_Tongs = InGameScene.Place<Obj_Item>("c6_s3_item_tongs_2", -4, -2);
        Obj_Item t_Scone = InGameScene.Place<Obj_Item>("c6_s3_item_tongs_3", 4, -2);
        InGameScene.GiveItem("c6_s3_item_tongs_1");
        // Tapping the second tongs without the first in hand must not pick them up.
        InGameScene.Tap(t_Tongs.gameObject);
        Assert.False(Has("c6_s3_item_tongs_2"));

        InGameScene.UseItem("c6_s3_item_tongs_1");
        InGameScene.Tap(t_Tongs.gameObject);
        // The pickup completes after a delay, so 1.1 s runs before the inventory is checked. The
        // first tongs are used up and the second arrive.
        TestHelpers.Run(1.1f);
        Assert.True(Has("c6_s3_item_tongs_2") && !Has("c6_s3_item_tongs_1"));
        InGameScene.UseItem("c6_s3_item_tongs_2");
        // The second pickup is checked with no frames run, so it must complete at once.
        InGameScene.Tap(t_Scone.gameObject);

        Assert.True(Has("c6_s3_item_tongs_3") && !Has("c6_s3_item_tongs_2"));
    }

    // ---- Stage 57 ----

    [Fact]
    public void S57_Robot_ThreePosesInTurn_ShowTheLastHead_AndMoveTheArmsInTheRoom()
    {
        Begin(57);
        // Four heads start hidden. Each arm list holds a shown "down" object at index 0 and a
        // hidden "up" object at index 1.
        S57_Popup_1 t_Popup = Popup<S57_Popup_1>(3, p => p.Set("m_HeadList", Gos(4)).Set("m_Left_ArmList", new List<GameObject> { Go("down", true), Go("up") })
            .Set("m_Right_ArmList", new List<GameObject> { Go("down", true), Go("up") }));
        List<GameObject> t_Room = Gos(5, true);
        // Room objects 1 and 3 start hidden, so a pose that swaps the pairs 0/1 and 2/3 can be
        // seen.
        t_Room[1].SetActive(false);
        t_Room[3].SetActive(false);
        Open("Popup_Robota1", t_Popup, t_Room.ToArray());
        List<GameObject> t_Heads = Part<List<GameObject>>(t_Popup, "m_HeadList");

        // First pose: head 1 shows, and the room swaps to 1 and 3 shown, 0 and 2 hidden.
        Press(t_Popup, "Use_LeftArm", "Use_RightArm", "Use_CenterArm_1", "Use_CenterArm_2");
        Assert.True(t_Heads[1].activeSelf);
        Assert.True(t_Room[1].activeSelf && !t_Room[0].activeSelf && t_Room[3].activeSelf && !t_Room[2].activeSelf);
        // Second pose: left arm, centre arm 1 twice and centre arm 2 twice. Head 2 shows and room
        // object 0 comes back.
        Press(t_Popup, "Use_LeftArm", "Use_CenterArm_1", "Use_CenterArm_1", "Use_CenterArm_2", "Use_CenterArm_2");
        Assert.True(t_Heads[2].activeSelf && t_Room[0].activeSelf);
        // Third pose: head 3 replaces head 2, and room object 2 comes on.
        Press(t_Popup, "Use_LeftArm", "Use_RightArm", "Use_CenterArm_1", "Use_CenterArm_2", "Use_CenterArm_3");
        Assert.True(t_Heads[3].activeSelf && !t_Heads[2].activeSelf && t_Room[2].activeSelf);

        // Taking the item hides room object 4, which was left shown at the start.
        t_Popup.Get_Item();
        Assert.False(t_Room[4].activeSelf);
    }

    [Fact]
    public void S57_Bot_ThreePartsShowTheButtons_AndTheNineInOrderOpenTheCover()
    {
        Begin(57, "c6_s4_item_bot_1", "c6_s4_item_bot_2", "c6_s4_item_bot_3");
        S57_Popup_3 t_Popup = Popup<S57_Popup_3>(0, p => Hide(p, "m_Head", "m_Left", "m_Right", "m_ButtonList", "m_Cover"));
        // All five room objects start hidden except index 4, which Get_Item hides at the end.
        List<GameObject> t_Room = Gos(5);
        t_Room[4].SetActive(true);
        foreach (string b in new[] { "c6_s4_item_bot_1", "c6_s4_item_bot_2", "c6_s4_item_bot_3" }) InGameScene.GiveItem(b);
        Open("Popup_Robota2", t_Popup, t_Room.ToArray());

        // The parts go in the order head, right, left, and the buttons are checked between steps.
        InGameScene.UseItem("c6_s4_item_bot_1");
        t_Popup.Use_Item_Head();
        InGameScene.UseItem("c6_s4_item_bot_3");
        t_Popup.Use_Item_Right();
        // With two of the three parts fitted, the button list stays hidden.
        Assert.False(Part<GameObject>(t_Popup, "m_ButtonList").activeSelf);
        InGameScene.UseItem("c6_s4_item_bot_2");
        t_Popup.Use_Item_Left();
        // The third part shows the buttons and room objects 0 to 2.
        Assert.True(Part<GameObject>(t_Popup, "m_ButtonList").activeSelf && t_Room[0].activeSelf && t_Room[1].activeSelf && t_Room[2].activeSelf);

        Press(t_Popup, "Set_Button_2", "Set_Button_1", "Set_Button_4");
        // A wrong press after the start "2, 1" sets the progress counter m_SolutionIndex back to
        // 0.
        Assert.Equal(0, Part<int>(t_Popup, "m_SolutionIndex"));
        // The full nine-button order "213957684" becomes Set_Button_2, Set_Button_1, Set_Button_3
        // and so on.
        Press(t_Popup, "213957684".Select(c => "Set_Button_" + c).ToArray());
        // The complete order shows the cover and room object 3.
        Assert.True(Part<GameObject>(t_Popup, "m_Cover").activeSelf && t_Room[3].activeSelf);
        t_Popup.Get_Item();
        Assert.False(t_Room[4].activeSelf);
    }

    // ---- Stage 58 ----

    [Fact]
    public void S58_Antennas_PositionsShowTheirItems_AndTheViewerMirrorsThem()
    {
        Begin(58);
        // The three antenna items start hidden, so each position's item can be seen appearing.
        S58_Popup_1 t_Popup = Popup<S58_Popup_1>(0, p => Hide(p, "m_Insecticide", "m_key", "m_Tonic"));
        List<GameObject> t_Room = Gos(3, true);
        Open("Popup_Antenna", t_Popup, t_Room.ToArray());

        t_Popup.Use_Left();
        // One left turn hides all three room objects, which all started shown.
        Assert.DoesNotContain(t_Room, g => g.activeSelf);
        Press(t_Popup, "Use_Left", "Use_Left");
        // Three left turns in all show the tonic and room object 2.
        Assert.True(Part<GameObject>(t_Popup, "m_Tonic").activeSelf && t_Room[2].activeSelf);
        // The left antenna's z angle must be 90 to three decimal places.
        Assert.Equal(90f, Part<Transform>(t_Popup, "m_Left").localEulerAngles.z, 3);
        Press(t_Popup, "Use_Left", "Use_Left");
        Press(t_Popup, Enumerable.Repeat("Use_Right", 9).ToArray());
        // Two more left turns and nine right turns show the insecticide, hide the tonic and show
        // room object 0.
        Assert.True(Part<GameObject>(t_Popup, "m_Insecticide").activeSelf && !Part<GameObject>(t_Popup, "m_Tonic").activeSelf && t_Room[0].activeSelf);
        t_Popup.Popup_Close();
        // The close runs through frames, so 0.5 s passes before the viewer opens.
        TestHelpers.Run(0.5f);

        // The viewer's antenna fields point at the first popup's own objects, so it reads their
        // current state.
        S58_Popup_2 t_Viewer = Popup<S58_Popup_2>(0, p => p.Set("m_Antenna_Insecticide", Part<GameObject>(t_Popup, "m_Insecticide"))
            .Set("m_Antenna_key", Part<GameObject>(t_Popup, "m_key")).Set("m_Antenna_Tonic", Part<GameObject>(t_Popup, "m_Tonic")));
        Open("Popup_Antenna_View", t_Viewer);
        // The viewer mirrors the antenna: its insecticide shows and its tonic stays hidden.
        Assert.True(Part<GameObject>(t_Viewer, "m_Insecticide").activeSelf && !Part<GameObject>(t_Viewer, "m_Tonic").activeSelf);
    }

    [Fact]
    public void S58_Phone_EachCodeWorksOnce_AndAWrongOneClears()
    {
        Begin(58);
        // listSize 10 gives the phone ten entries in each list it fills.
        S58_Popup_3 t_Popup = Popup<S58_Popup_3>(10);
        List<GameObject> t_Room = Gos(2);
        Open("Popup_Phone", t_Popup, t_Room.ToArray());

        Type(t_Popup, "570991");
        Press(t_Popup, "Touch_NumPad_Enter");
        TestHelpers.Run(2.6f);
        // After the code "570991" and Enter, 2.6 s is enough for every shown digit to be cleared.
        Assert.DoesNotContain(Part<List<UI2DSprite>>(t_Popup, "m_NumList"), n => n.gameObject.activeSelf);
        Type(t_Popup, "570990");
        Press(t_Popup, "Touch_NumPad_Enter");
        TestHelpers.Run(3.5f);
        // "570990" shows room object 0 but not room object 1.
        Assert.True(t_Room[0].activeSelf && !t_Room[1].activeSelf);
        Type(t_Popup, "430696");
        Press(t_Popup, "Touch_NumPad_Enter");
        TestHelpers.Run(3.5f);
        // "430696" then shows room object 1.
        Assert.True(t_Room[1].activeSelf);
    }

    [Fact]
    public void S58_Bugs_TheInsecticideKillsThem()
    {
        Begin(58, "c6_s5_item_insecticide_2");
        // Each bug gets a container Bug1 to Bug3 under the popup with two frame objects, frame 0
        // shown. The list is stored in m_Bug1 to m_Bug3.
        S58_Popup_4 t_Popup = Popup<S58_Popup_4>(0, p =>
        {
            Hide(p, "m_Die");
            for (int i = 1; i <= 3; i++)
            {
                Transform t_Bug = new GameObject("Bug" + i).transform;
                t_Bug.SetParent(p.transform, false);
                List<GameObject> t_Frames = Gos(2);
                t_Frames[0].SetActive(true);
                t_Frames.ForEach(f => f.transform.SetParent(t_Bug, false));
                p.Set("m_Bug" + i, t_Frames);
            }
        });
        // Of the five room objects only index 0 starts shown. The insecticide hides it and shows
        // the other four.
        List<GameObject> t_Room = Gos(5);
        t_Room[0].SetActive(true);
        InGameScene.GiveItem("c6_s5_item_insecticide_2");
        Obj_Popup t_Opener = Open("Popup_Bug", t_Popup, t_Room.ToArray());
        // 1.1 s after opening, the second bug shows its second frame, so the frames are animated
        // over time.
        TestHelpers.Run(1.1f);
        Assert.True(Part<List<GameObject>>(t_Popup, "m_Bug2")[1].activeSelf);

        InGameScene.UseItem("c6_s5_item_insecticide_2");
        t_Popup.Use_Item();
        // The spray shows m_Die and hides the third bug's container, the parent of its frames.
        Assert.True(Part<GameObject>(t_Popup, "m_Die").activeSelf && !Part<List<GameObject>>(t_Popup, "m_Bug3")[0].transform.parent.gameObject.activeSelf);
        TestHelpers.Run(1.5f);

        // After 1.5 s the popup is closed, its opener can no longer be tapped, and room object 0
        // is hidden.
        Assert.False(t_Popup.gameObject.activeSelf || Tappable(t_Opener) || t_Room[0].activeSelf);
        Assert.True(t_Room.Skip(1).All(g => g.activeSelf));
    }

    [Fact]
    public void S58_DoorDials_2864_MakeTheDoorOpenable()
    {
        Begin(58);
        // listSize 10 gives this dial popup ten entries in each list it fills.
        S58_Popup_5 t_Popup = Popup<S58_Popup_5>(10);
        Animator t_DoorAni = Ani("door_ani");
        Obj_Door t_Door = Door(false, t_DoorAni.gameObject);
        // The door's collider is switched off first, so the assert can see the solved puzzle
        // switch it back on.
        t_Door.GetComponent<Collider2D>().enabled = false;
        Obj_Popup t_Opener = Open("Popup_DoorPuzzle", t_Popup, t_Door.gameObject);

        // The dials are turned to 2, 8, 6, 4 in that order.
        Dial(t_Popup, 2, 8, 6, 4);
        TestHelpers.Run(2.5f);
        // After 2.5 s the handle's z angle must read 720 at zero decimal places.
        Assert.Equal(720f, Part<Transform>(t_Popup, "m_Handle").localEulerAngles.z, 0);
        Assert.False(t_Popup.gameObject.activeSelf || Tappable(t_Opener));
        Assert.True(Tappable(t_Door));
        InGameScene.Tap(t_Door.gameObject);

        // The first tap on the now-tappable door shows it open and starts its animation.
        Assert.True(ShownOpen(t_Door) && t_DoorAni.enabled);
    }

    [Fact]
    public void S58_Roots_TonicSawAndTheThreeRootsInTheirPlacesShowTheLastPiece()
    {
        Begin(58, "c6_s5_item_tonic_2", "c6_s5_item_saw", "c6_s5_item_root_1", "c6_s5_item_root_2", "c6_s5_item_root_3");
        GameObject t_Withered = Go("withered", true), t_Last = Go("last");
        // The root sits in the room with the withered object as its only affected object.
        Obj_ActiveChild t_Root = World("Root", -6, 3, false, t_Withered);
        TapWith(t_Root, "c6_s5_item_tonic_2");
        // The tonic hides the withered object and is used up.
        Assert.False(t_Withered.activeSelf || Has("c6_s5_item_tonic_2"));

        List<GameObject> t_Placed = Gos(3), t_Cuts = Gos(3);
        // The root pieces are placed at x = -3, 0 and 3. Each piece's only affected object is its
        // own cut object.
        List<Obj_Item> t_Pieces = Enumerable.Range(1, 3).Select(i => InGameScene.Place<Obj_Item>("c6_s5_item_root_" + i, -6 + 3 * i, 0,
            c => c.Set("affectedObjs", new List<GameObject> { t_Cuts[i - 1] }))).ToList();
        // Tapping a piece without the saw in hand must not pick it up.
        InGameScene.Tap(t_Pieces[0].gameObject);
        Assert.False(Has("c6_s5_item_root_1"));
        Hold("c6_s5_item_saw");
        for (int i = 1; i <= 3; i++)
        {
            InGameScene.Tap(t_Pieces[i - 1].gameObject);
            TestHelpers.Run(1.1f);
            // With the saw in hand, each tap plus 1.1 s gives that root piece, keeps the saw and
            // shows the piece's cut object.
            Assert.True(Has("c6_s5_item_root_" + i) && Has("c6_s5_item_saw") && t_Cuts[i - 1].activeSelf);
        }
        for (int i = 1; i <= 3; i++)
        {
            // Each area's affectedObjs are the other two placed objects plus t_Last. For i = 2
            // that is placed[0], placed[2] and t_Last.
            List<GameObject> t_Others = t_Placed.Where((g, k) => k != i - 1).Append(t_Last).ToList();
            Obj_ActiveChild t_Area = World("Root_" + i + "_Area", -6 + 3 * i, -3, true, t_Others.ToArray());
            // The area's own placed object becomes its child, so with b_activeChild set it is the
            // object shown when the area takes its root.
            t_Placed[i - 1].transform.SetParent(t_Area.transform, false);
            // t_Last stays hidden until the third root goes in, so it only shows once every area
            // has been filled.
            Assert.False(t_Last.activeSelf);
            InGameScene.UseItem("c6_s5_item_root_" + i);
            InGameScene.Tap(t_Area.gameObject);
            // Each area shows its own child and uses up the root it was given.
            Assert.True(t_Placed[i - 1].activeSelf && !Has("c6_s5_item_root_" + i));
        }

        Assert.True(t_Last.activeSelf);
    }

    // ---- Stage 59 ----

    [Fact]
    public void S59_Hole_TheScratchbackReachesThePen()
    {
        Begin(59, "c6_s6_item_scratchback");
        // The second pen and the scratchback start hidden.
        S59_Popup_1 t_Popup = Popup<S59_Popup_1>(0, p => Hide(p, "m_Pen_2", "m_Scratchback"));
        List<GameObject> t_Room = Gos(2);
        InGameScene.GiveItem("c6_s6_item_scratchback");
        Open("Popup_Hole", t_Popup, t_Room.ToArray());

        // Use_Item with nothing in hand leaves the second pen hidden.
        t_Popup.Use_Item();
        Assert.False(Part<GameObject>(t_Popup, "m_Pen_2").activeSelf);
        InGameScene.UseItem("c6_s6_item_scratchback");
        t_Popup.Use_Item();
        // The scratchback swaps pen 1 for pen 2, shows both room objects and is used up.
        Assert.True(Part<GameObject>(t_Popup, "m_Pen_2").activeSelf && !Part<GameObject>(t_Popup, "m_Pen_1").activeSelf);
        Assert.True(t_Room[0].activeSelf && t_Room[1].activeSelf && !Has("c6_s6_item_scratchback"));

        t_Popup.Get_Item();
        // Taking the pen hides room object 0.
        Assert.False(t_Room[0].activeSelf);
    }

    [Fact]
    public void S59_Paper_ThenThePenWritesOnIt()
    {
        Begin(59, "c6_s6_item_paper1", "c6_s6_item_pen2");
        // The paper area and the paper start hidden.
        S59_Popup_2 t_Popup = Popup<S59_Popup_2>(0, p => Hide(p, "m_Paper_Area", "m_Paper"));
        List<GameObject> t_Room = Gos(2);
        InGameScene.GiveItem("c6_s6_item_paper1");
        InGameScene.GiveItem("c6_s6_item_pen2");
        Open("Popup_Paper", t_Popup, t_Room.ToArray());

        InGameScene.UseItem("c6_s6_item_paper1");
        t_Popup.Use_Paper();
        // The paper shows m_Paper_Area, hides m_Area and shows room object 0.
        Assert.True(Part<GameObject>(t_Popup, "m_Paper_Area").activeSelf && !Part<GameObject>(t_Popup, "m_Area").activeSelf && t_Room[0].activeSelf);
        InGameScene.UseItem("c6_s6_item_pen2");
        t_Popup.Use_Pen();
        // The pen then shows the written paper and moves the room from object 0 to object 1.
        Assert.True(Part<GameObject>(t_Popup, "m_Paper").activeSelf && !t_Room[0].activeSelf && t_Room[1].activeSelf);

        t_Popup.Get_Item();
        // Taking the item hides room object 1.
        Assert.False(t_Room[1].activeSelf);
    }

    [Fact]
    public void S59_Altar_LidOpensAndCloses_AndThePaperGoesInOnlyOnce()
    {
        Begin(59, "c6_s6_item_paper2");
        // The close area and the paper start hidden. The lid state is held by the room objects
        // "open" and "closed".
        S59_Popup_3 t_Popup = Popup<S59_Popup_3>(0, p => Hide(p, "m_CloseArea", "m_Paper"));
        GameObject t_Paper = Go("paper"), t_Open = Go("open"), t_Closed = Go("closed", true);
        // m_PaperArea must be enabled only while the lid is closed and before the paper is placed.
        Collider2D t_PaperArea = Part<Collider2D>(t_Popup, "m_PaperArea");
        InGameScene.GiveItem("c6_s6_item_paper2");
        Open("Popup_Altar", t_Popup, t_Paper, t_Open, t_Closed);

        t_Popup.Use_Open();
        // Opening swaps the room's lid objects and switches the paper collider off.
        Assert.True(t_Open.activeSelf && !t_Closed.activeSelf && !t_PaperArea.enabled);
        t_Popup.Use_Close();
        // Closing swaps the lid objects back and switches the paper collider on again.
        Assert.True(t_Closed.activeSelf && !t_Open.activeSelf && t_PaperArea.enabled);
        InGameScene.UseItem("c6_s6_item_paper2");
        t_Popup.Use_Paper();
        // The paper shows both in the popup and in the room and is used up.
        Assert.True(Part<GameObject>(t_Popup, "m_Paper").activeSelf && t_Paper.activeSelf && !Has("c6_s6_item_paper2"));
        t_Popup.Use_Open();
        t_Popup.Use_Close();

        // Once the paper is in, an open and close cycle leaves the paper collider off, so the
        // paper goes in only once.
        Assert.False(t_PaperArea.enabled);
    }

    [Fact]
    public void S59_StatueDials_6831_MoveTheStatue()
    {
        Begin(59);
        S59_Popup_4 t_Popup = Popup<S59_Popup_4>(10);
        GameObject t_Behind = Go("behind", true);
        // The object behind the statue starts shown but with its collider off. Solving the dials
        // must switch the collider on.
        t_Behind.AddComponent<BoxCollider2D>().enabled = false;
        Obj_Popup t_Statue = Open("Popup_statue", t_Popup, t_Behind);
        // The statue's Animator is added after opening, disabled, so the assert can see the solved
        // puzzle start it.
        t_Statue.gameObject.AddComponent<Animator>().enabled = false;

        // The dials are turned to 6, 8, 3, 1.
        Dial(t_Popup, 6, 8, 3, 1);
        TestHelpers.Run(1.5f);

        Assert.False(t_Popup.gameObject.activeSelf || Tappable(t_Statue));
        Assert.True(t_Statue.GetComponent<Animator>().enabled && Tappable(t_Behind.transform));
    }

    // ---- Stage 60 ----

    [Fact]
    public void S60_Dog_GrowsAtATap_AndEatsTheBacon()
    {
        Begin(60, "c6_s7_item_bacon_2");
        // The dog's m_Animator and m_Collider point at its own components, so the tests read the
        // triggers and collider state on the dog itself.
        S60_Dog t_Dog = InGameScene.Place<S60_Dog>("Dog", -4, 2, d => d.Set("m_Animator", d.gameObject.AddComponent<Animator>()).Set("m_Collider", d.GetComponent<Collider2D>()));
        Animator t_Ani = t_Dog.GetComponent<Animator>();
        InGameScene.Tap(t_Dog.gameObject);
        // A tap with nothing in hand fires only "_Big" and leaves the dog tappable.
        Assert.Equal(new[] { "_Big" }, t_Ani.Triggers);
        Assert.True(Tappable(t_Dog));

        TapWith(t_Dog, "c6_s7_item_bacon_2");

        Assert.Equal("_Eat", t_Ani.Triggers.Last());
        // The bacon makes "_Eat" the latest trigger, switches the dog's collider off and is used
        // up.
        Assert.False(Tappable(t_Dog) || Has("c6_s7_item_bacon_2"));
    }

    [Fact]
    public void S60_Circles_21_16_10_3_StartTheDoor_AndLockThePuzzle()
    {
        Begin(60);
        // listSize 4 gives this puzzle four entries in each list it fills.
        S60_Popup_3 t_Popup = Popup<S60_Popup_3>(4);
        Obj_Door t_Door = Door(false);
        // The Animator is added to the door itself, disabled, and the door is affectedObjs[0].
        Animator t_DoorAni = t_Door.gameObject.AddComponent<Animator>();
        t_DoorAni.enabled = false;
        List<GameObject> t_Parts = Gos(6, true);
        // Each of the six extra affected objects gets a collider, so the final assert can check
        // that all of them are switched off.
        t_Parts.ForEach(g => g.AddComponent<BoxCollider2D>());
        Obj_Popup t_Opener = Open("Popup_DoorPuzzle", t_Popup, t_Parts.Prepend(t_Door.gameObject).ToArray());

        // Counts of 21, 16, 10, 2 are one short on the last dial, and the door must not start.
        Dial(t_Popup, 21, 16, 10, 2);
        Assert.False(t_DoorAni.enabled);
        // One more press of dial 4 brings the totals to 21, 16, 10, 3, which starts the door after
        // 1.5 s.
        Dial(t_Popup, 0, 0, 0, 1);
        TestHelpers.Run(1.5f);
        Assert.True(t_DoorAni.enabled);
        // Solving closes the popup and switches off the opener's collider and all six parts'
        // colliders.
        Assert.False(t_Popup.gameObject.activeSelf || Tappable(t_Opener) || t_Parts.Any(g => Tappable(g.transform)));
        InGameScene.Tap(t_Door.gameObject);

        Assert.True(ShownOpen(t_Door));
    }

    // ---- Stage 61 ----

    [Fact]
    public void S61_JackBox_OneTapOpensIt()
    {
        Begin(61);
        // Four covers with only the first shown. One tap must leave only the last one shown.
        List<GameObject> t_Covers = Gos(4);
        t_Covers[0].SetActive(true);
        S61_Popup_1 t_Popup = Popup<S61_Popup_1>(0, p => p.Set("m_CoverList", t_Covers));
        GameObject t_Closed = Go("closed", true), t_Opened = Go("opened");
        Open("Popup_JackBox", t_Popup, t_Closed, t_Opened);

        t_Popup.Use_Item();
        // 0.1 s of frames runs before the covers and the room's closed and opened objects are
        // checked.
        TestHelpers.Run(0.1f);

        Assert.True(t_Covers[3].activeSelf && t_Covers.Take(3).All(c => !c.activeSelf));
        Assert.True(t_Opened.activeSelf && !t_Closed.activeSelf);
    }

    [Fact]
    public void S61_BoxArrows_OnTheirMarks_OpenTheBox()
    {
        Begin(61);
        // listSize 6 fills the arrow and position lists this puzzle reads.
        S61_Popup_2 t_Popup = Popup<S61_Popup_2>(6);
        GameObject t_Closed = Go("closed", true), t_Opened = Go("opened");
        Open("Popup_Box", t_Popup, t_Closed, t_Opened);
        Part<List<Transform>>(t_Popup, "m_Line_2_Pos_List")[3].localPosition = new Vector3(5, 7, 0);

        Press(t_Popup, "Touch_Arrow_1_3", "Touch_Arrow_2_4", "Touch_Arrow_3_2", "Touch_Arrow_5_4");
        Assert.Equal(new Vector3(5, 7, 0), Part<List<Transform>>(t_Popup, "m_ArrowList")[1].localPosition);
        TestHelpers.Run(1.1f);
        // Four arrows on their marks are not enough. After 1.1 s the box is still closed.
        Assert.False(t_Opened.activeSelf);
        // The fifth arrow, moved to position 3, completes the set, and the box opens after 1.5 s.
        Press(t_Popup, "Touch_Arrow_5_3");
        TestHelpers.Run(1.5f);

        Assert.True(t_Opened.activeSelf && !t_Closed.activeSelf);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void S61_Combiner_TheGoldWandTurnsTheDoveAndTheKey()
    {
        Begin(61, "c6_s8_item_cage_memo", "c6_s8_item_g_wand", "c6_s8_item_dove1", "c6_s8_item_dove1_memo2", "c6_s8_item_key");
        // Every dove, sword and key picture starts hidden, so each step of the combining shows
        // what it changed.
        S61_Popup_3 t_Popup = Popup<S61_Popup_3>(0, p => Hide(p, "m_Dove_1", "m_Dove_2", "m_Sword_1", "m_Sword_2", "m_Key_1", "m_Key_2"));
        InGameScene.GiveItem("c6_s8_item_g_wand");
        InGameScene.GiveItem("c6_s8_item_dove1_memo2");
        Open("Popup_Combine", t_Popup);

        // Hold gives the cage memo as well as putting it in hand, so it need not be given earlier.
        Hold("c6_s8_item_cage_memo");
        t_Popup.Use_Item();
        Assert.True(Part<GameObject>(t_Popup, "m_Dove_1").activeSelf && !Has("c6_s8_item_cage_memo"));
        // Use_Item with nothing new in hand returns the memo after 1.1 s and hides the dove, so
        // one lone item can be taken back.
        t_Popup.Use_Item();
        TestHelpers.Run(1.1f);
        Assert.True(Has("c6_s8_item_cage_memo") && !Part<GameObject>(t_Popup, "m_Dove_1").activeSelf);
        foreach (string t_Item in new[] { "c6_s8_item_cage_memo", "c6_s8_item_g_wand" })
        {
            InGameScene.UseItem(t_Item);
            t_Popup.Use_Item();
        }
        // After the memo and the wand go in, a further Use_Item plus 1.1 s gives the dove and
        // returns the wand.
        t_Popup.Use_Item();
        TestHelpers.Run(1.1f);
        Assert.True(Has("c6_s8_item_dove1") && Has("c6_s8_item_g_wand"));

        foreach (string t_Item in new[] { "c6_s8_item_dove1_memo2", "c6_s8_item_g_wand" })
        {
            InGameScene.UseItem(t_Item);
            t_Popup.Use_Item();
        }
        // The second memo and the wand show the second key picture, and one more Use_Item puts the
        // key in the inventory.
        Assert.True(Part<GameObject>(t_Popup, "m_Key_2").activeSelf);
        t_Popup.Use_Item();

        Assert.True(Has("c6_s8_item_key"));
    }

    [Fact]
    public void S61_Cage_MakesTheMemoTappable_AndTheSwordCutsTheBurlap()
    {
        Begin(61, "c6_s8_item_sward2");
        GameObject t_Memo = Go("memo", true);
        // The memo starts shown but with its collider off. Tapping the cage must switch the
        // collider on.
        t_Memo.AddComponent<BoxCollider2D>().enabled = false;
        Obj_ActiveChild t_Cage = World("Cage", -4, 2, false, t_Memo);
        InGameScene.Tap(t_Cage.gameObject);
        Assert.True(Tappable(t_Memo.transform));

        GameObject t_Sack = Go("sack", true);
        Obj_ActiveChild t_Burlap = World("Burlap", 4, 2, false, t_Sack);
        // Tapping the burlap without the sword leaves the sack shown.
        InGameScene.Tap(t_Burlap.gameObject);
        Assert.True(t_Sack.activeSelf);
        TapWith(t_Burlap, "c6_s8_item_sward2");

        Assert.False(t_Sack.activeSelf || Tappable(t_Burlap));
        // The sword hides the sack and switches the burlap's collider off, but stays in the
        // inventory.
        Assert.True(Has("c6_s8_item_sward2"));
    }

    // ---- Stage 62 ----

    [Fact]
    public void S62_Fly_TheFlyswatterKnocksItDown()
    {
        Begin(62, "c6_s9_item_web_fly1", "c6_s9_item_flyswatter");
        // listSize 3 gives three fly sprites. The fly item picture starts hidden.
        S62_Popup_1 t_Popup = Popup<S62_Popup_1>(3, p => Hide(p, "m_Item_Fly"));
        InGameScene.GiveItem("c6_s9_item_flyswatter");
        Open("Popup_Fly", t_Popup);
        TestHelpers.Run(0.7f);
        // 0.7 s after opening, the fly shows sprite 1 of its list, the same Sprite instance.
        Assert.Same(Part<List<Sprite>>(t_Popup, "m_FlySpriteList")[1], Part<UI2DSprite>(t_Popup, "m_Fly").sprite2D);

        t_Popup.Use_Item();
        // Use_Item with nothing in hand must not give the fly picture.
        Assert.False(Part<GameObject>(t_Popup, "m_Item_Fly").activeSelf);
        InGameScene.UseItem("c6_s9_item_flyswatter");
        t_Popup.Use_Item();

        // The swatter hides the fly, switches its collider off and shows the fly item picture.
        Assert.False(Part<UI2DSprite>(t_Popup, "m_Fly").gameObject.activeSelf || Part<Collider2D>(t_Popup, "m_FlyCollider").enabled);
        Assert.True(Part<GameObject>(t_Popup, "m_Item_Fly").activeSelf);
    }

    [Fact]
    public void S62_Web_TheSpiderFetchesTheFly_ThenTheItemCanBeTaken()
    {
        Begin(62, "c6_s9_item_web_fly1");
        // listSize 11 fills the lists this popup reads. m_Fly starts hidden.
        S62_Popup_2 t_Popup = Popup<S62_Popup_2>(11, p => Hide(p, "m_Fly"));
        Collider2D t_Item = Part<Collider2D>(t_Popup, "m_ItemCollider");
        // The item collider is switched off so the assert can see the spider's return switch it
        // back on.
        t_Item.enabled = false;
        GameObject t_FlyOnWeb = Go("fly_on_web"), t_InWeb = Go("in_web", true);
        // 1 s runs before opening, then a close and a reopen through the opener, so the popup must
        // show again after being closed.
        TestHelpers.Run(1f);
        Obj_Popup t_Opener = Open("Popup_Web", t_Popup, t_FlyOnWeb, t_InWeb);
        Press(t_Popup, "Popup_Close");
        TestHelpers.Run(0.5f);
        InGameScene.Tap(t_Opener.gameObject);
        Assert.True(t_Popup.gameObject.activeSelf);

        InGameScene.UseItem("c6_s9_item_web_fly1");
        t_Popup.Use_Item();
        // The fly on the web shows at once, and the shared m_isPopupAni flag is raised while the
        // spider moves.
        Assert.True(t_FlyOnWeb.activeSelf && COMMON.Common.Shared.m_isPopupAni);
        TestHelpers.Run(8f);

        // After 8 s the spider's x position must be 146.1 at zero decimal places. The item
        // collider is then on and the flag cleared.
        Assert.Equal(146.1f, Part<UI2DSprite>(t_Popup, "m_Spider").transform.localPosition.x, 0);
        Assert.True(t_Item.enabled && !COMMON.Common.Shared.m_isPopupAni);
        t_Popup.Get_Item();
        // Taking the item hides the room object that was shown in the web.
        Assert.False(t_InWeb.activeSelf);
    }

    [Fact]
    public void S62_MusicSheet_EachButtonSetsItsGroupsPattern()
    {
        Begin(62, "c6_s9_item_web_fly1");
        S62_Popup_3 t_Popup = Popup<S62_Popup_3>(5);
        // Twenty notes read as four groups of five, indices 0-4, 5-9, 10-14 and 15-19, all hidden
        // at first.
        List<GameObject> t_Notes = Gos(20);
        Open("Popup_Musicsheet", t_Popup, t_Notes.ToArray());

        // Touch_Arrow_2_3 sets group 2. Touch_Arrow_4_1 and then 4_2 set group 4, and the later
        // press decides its pattern.
        Press(t_Popup, "Touch_Arrow_2_3", "Touch_Arrow_4_1", "Touch_Arrow_4_2");

        Assert.True(t_Notes.Skip(5).Take(5).All(n => n.activeSelf));
        // Group 4 ends with only its middle note shown. Groups 1 and 3 were never pressed and stay
        // hidden.
        Assert.Equal(new[] { false, false, true, false, false }, t_Notes.Skip(15).Select(n => n.activeSelf));
        Assert.DoesNotContain(t_Notes.Take(5).Concat(t_Notes.Skip(10).Take(5)), n => n.activeSelf);
    }

    [Fact]
    public void S62_DoorCode_5749_OpensTheDoor_AndAWrongCodeClears()
    {
        Begin(62, "c6_s9_item_web_fly1");
        // The popup gets ten digit images and four slots, and both screens start hidden.
        S62_Popup_4 t_Popup = Popup<S62_Popup_4>(4, p => { p.Set("m_NumImageList", Images(10)); Hide(p, "m_ScreenError", "m_ScreenOpen"); });
        Animator t_DoorAni = Ani("door_ani");
        Obj_Door t_Door = Door(true, t_DoorAni.gameObject);
        Open("Popup_Puzzle", t_Popup, t_Door.gameObject);

        Type(t_Popup, "5748");
        Press(t_Popup, "Touch_NumPad_Enter");
        // A wrong code shows the error screen at once on Enter.
        Assert.True(Part<GameObject>(t_Popup, "m_ScreenError").activeSelf);
        TestHelpers.Run(2f);
        Assert.False(Part<GameObject>(t_Popup, "m_ScreenError").activeSelf);
        // After 2 s the error screen is hidden and every digit slot is cleared.
        Assert.DoesNotContain(Part<List<UI2DSprite>>(t_Popup, "m_NumList"), n => n.gameObject.activeSelf);
        Type(t_Popup, "5749");
        Press(t_Popup, "Touch_NumPad_Enter");
        TestHelpers.Run(2.5f);

        // The right code releases the puzzle lock, shows the door open, starts its animation and
        // closes the popup after 2.5 s.
        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(ShownOpen(t_Door) && t_DoorAni.enabled);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void S62_Cocoon_UnlocksTheDoor_AndThreeBulbsLightTheSocket()
    {
        Begin(62, "c6_s9_item_web_fly1", "c6_s9_item_cocoon2", "c6_s9_item_bulb1");
        Animator t_DoorAni = Ani("door_ani");
        // This door is a plain world object whose only affected object is its animation.
        Obj_ActiveChild t_Door = World("Door", -4, 2, false, t_DoorAni.gameObject);
        InGameScene.Tap(t_Door.gameObject);
        TapWith(t_Door, "c6_s9_item_cocoon2");
        // The cocoon is used up without starting the door. The next tap starts it.
        Assert.False(t_DoorAni.enabled || Has("c6_s9_item_cocoon2"));
        InGameScene.Tap(t_Door.gameObject);
        Assert.True(t_DoorAni.enabled);

        List<GameObject> t_Lights = Gos(7);
        // Seven lights start hidden. Light 3 also has its collider off until the socket is full.
        t_Lights[3].AddComponent<BoxCollider2D>().enabled = false;
        Obj_ActiveChild t_Socket = World("Bulb_Obj", 4, 2, false, t_Lights.ToArray());
        for (int i = 0; i < 3; i++)
        {
            Assert.False(t_Lights[i].activeSelf);
            // A tap with no bulb in hand must not light the next light.
            InGameScene.Tap(t_Socket.gameObject);
            Assert.False(t_Lights[i].activeSelf);
            TapWith(t_Socket, "c6_s9_item_bulb1");
            // Each bulb lights lights 0, 1 and 2 in turn and is used up, and Begin's single bulb
            // is given again each round.
            Assert.True(t_Lights[i].activeSelf && !Has("c6_s9_item_bulb1"));
        }

        // The third bulb also switches light 3's collider on, shows lights 4 to 6 and switches the
        // socket's own collider off.
        Assert.True(Tappable(t_Lights[3].transform) && t_Lights.Skip(4).All(l => l.activeSelf));
        Assert.False(Tappable(t_Socket));
    }

    // ---- Stage 63 ----

    [Fact]
    public void S63_Monitor_BrighterThanHalfLiftsTheDark()
    {
        Begin(63);
        // The monitor starts at alpha 0.32, and each arrow press changes its brightness.
        S63_Popup_2 t_Popup = Popup<S63_Popup_2>(0, p => Part<UI2DSprite>(p, "m_Moniter").color = new Color(1, 1, 1, 0.32f));
        GameObject t_Dark = Go("dark", true);
        Open("Popup_monitor", t_Popup, t_Dark);

        Press(t_Popup, "Arrow_Up", "Arrow_Up", "Arrow_Up");
        // Three up presses still leave the dark object shown. The fourth hides it and one down
        // press brings it back.
        Assert.True(t_Dark.activeSelf);
        t_Popup.Arrow_Up();
        Assert.False(t_Dark.activeSelf);
        t_Popup.Arrow_Down();

        Assert.True(t_Dark.activeSelf);
    }

    [Fact]
    public void S63_BoxCode_3852_OpensTheBox_AWrongCodeWaitsForDel()
    {
        Begin(63);
        // listSize 10 gives ten digit images and ten slots.
        S63_Popup_3 t_Popup = Popup<S63_Popup_3>(10);
        GameObject t_Closed = Go("closed", true), t_Opened = Go("opened");
        Open("Popup_Box", t_Popup, t_Closed, t_Opened);

        Type(t_Popup, "38509");
        // After five keys, slot index 3 shows, holding digit image 9.
        Assert.True(Part<List<UI2DSprite>>(t_Popup, "m_NumList")[3].gameObject.activeSelf);
        Assert.Same(Part<List<Sprite>>(t_Popup, "m_NumImageList")[9], Part<List<UI2DSprite>>(t_Popup, "m_NumList")[3].sprite2D);
        // Del and then 2 lead to the box opening and the popup closing after 1.5 s.
        Press(t_Popup, "Touch_NumPad_Del", "Touch_NumPad_2");
        TestHelpers.Run(1.5f);

        Assert.True(t_Opened.activeSelf && !t_Closed.activeSelf);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void S63_Ruby_GoesInItsPlace()
    {
        Begin(63, "c6_s10_item_ruby");
        // The red gem picture starts hidden.
        S63_Popup_4 t_Popup = Popup<S63_Popup_4>(0, p => Hide(p, "m_Red"));
        InGameScene.GiveItem("c6_s10_item_ruby");
        Open("Popup_Ruby", t_Popup);

        t_Popup.Set_Item();
        // Set_Item with nothing in hand leaves the gem hidden. With the ruby in hand it shows and
        // the ruby is used up.
        Assert.False(Part<GameObject>(t_Popup, "m_Red").activeSelf);
        InGameScene.UseItem("c6_s10_item_ruby");
        t_Popup.Set_Item();

        Assert.True(Part<GameObject>(t_Popup, "m_Red").activeSelf && !Has("c6_s10_item_ruby"));
    }

    [Fact]
    public void S63_MachineBody_ThePartFreesTheLightsWhoseOverlapsMix()
    {
        Begin(63, "c6_s10_item_part");
        // The parts and every colour picture start hidden. listSize 3 gives three button
        // colliders.
        S63_Popup_5 t_Popup = Popup<S63_Popup_5>(3, p => Hide(p, "m_Parts", "m_R", "m_G", "m_B", "m_Y", "m_RB", "m_GB", "m_RGB"));
        List<Collider2D> t_Buttons = Part<List<Collider2D>>(t_Popup, "m_ButtonList");
        // The buttons are switched off, so the assert can see the part switch them all on.
        t_Buttons.ForEach(b => b.enabled = false);
        List<GameObject> t_Room = Gos(2);
        InGameScene.GiveItem("c6_s10_item_part");
        Open("Popup_machinebody", t_Popup, t_Room.ToArray());

        InGameScene.UseItem("c6_s10_item_part");
        t_Popup.Set_Item();
        // The part shows m_Parts, enables every button and shows both room objects.
        Assert.True(Part<GameObject>(t_Popup, "m_Parts").activeSelf && t_Buttons.All(b => b.enabled) && t_Room.All(g => g.activeSelf));
        Press(t_Popup, "Set_Switch_R", "Set_Switch_B");
        // Red and blue together show the RB overlap but not yellow.
        Assert.True(Part<GameObject>(t_Popup, "m_RB").activeSelf && !Part<GameObject>(t_Popup, "m_Y").activeSelf);
        t_Popup.Set_Switch_G();

        // Adding green shows Y, RB, GB and RGB together.
        Assert.True(new[] { "m_Y", "m_RB", "m_GB", "m_RGB" }.All(f => Part<GameObject>(t_Popup, f).activeSelf));
    }

    [Fact]
    public void S63_DoorCode_4371562_OpensTheDoor_AndAWrongCodeClears()
    {
        Begin(63);
        // The error and open screens start hidden, and the code needs no Enter press.
        S63_Popup_6 t_Popup = Popup<S63_Popup_6>(0, p => Hide(p, "m_Error", "m_Open"));
        Animator t_DoorAni = Ani("door_ani");
        Obj_Door t_Door = Door(true, t_DoorAni.gameObject);
        Open("Popup_Door", t_Popup, t_Door.gameObject);

        Type(t_Popup, "4371526");
        // The seventh key of a wrong code shows the error at once.
        Assert.True(Part<GameObject>(t_Popup, "m_Error").activeSelf);
        TestHelpers.Run(1.1f);
        // After 1.1 s the entry index m_NumIndex is back to 0.
        Assert.Equal(0, Part<int>(t_Popup, "m_NumIndex"));
        Type(t_Popup, "4371562");
        Assert.True(Part<GameObject>(t_Popup, "m_Open").activeSelf);
        TestHelpers.Run(1.5f);

        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        // The right seven keys release the door's puzzle lock, and after 1.5 s the door shows open
        // with its animation started.
        Assert.True(ShownOpen(t_Door) && t_DoorAni.enabled);
        Assert.False(t_Popup.gameObject.activeSelf);
    }

    // ---- Stage 64 ----

    [Fact]
    public void S64_MonitorCode_121013_TurnsTheMonitorOn_AndAWrongCodeClears()
    {
        Begin(64);
        // Six slots and ten digit images for a six-digit code that is checked without Enter.
        S64_Popup_1 t_Popup = Popup<S64_Popup_1>(6, p => { p.Set("m_NumImageList", Images(10)); Hide(p, "m_ScreenError", "m_ScreenOpen"); });
        List<GameObject> t_Room = Gos(3);
        t_Room[0].SetActive(true);
        Obj_Popup t_Opener = Open("Popup_monitor", t_Popup, t_Room.ToArray());

        Type(t_Popup, "121014");
        TestHelpers.Run(2f);
        // After a wrong code, room object 0 stays shown and every digit slot is cleared after 2 s.
        Assert.True(t_Room[0].activeSelf);
        Assert.DoesNotContain(Part<List<UI2DSprite>>(t_Popup, "m_NumList"), n => n.gameObject.activeSelf);
        Type(t_Popup, "121013");
        TestHelpers.Run(2.5f);

        // The right code hides room object 0, shows objects 1 and 2, switches the opener's
        // collider off and closes the popup.
        Assert.True(!t_Room[0].activeSelf && t_Room[1].activeSelf && t_Room[2].activeSelf);
        Assert.False(Tappable(t_Opener) || t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void S64_SecondMonitor_48612_ShowsTheCard_AndAWrongCodeClears()
    {
        Begin(64);
        // Five slots and ten digit images. The card picture starts hidden in the popup while the
        // room card starts shown.
        S64_Popup_4 t_Popup = Popup<S64_Popup_4>(5, p => { p.Set("m_NumImageList", Images(10)); Hide(p, "m_ScreenError", "m_ScreenOpen", "m_ItemCard"); });
        GameObject t_Off = Go("off", true), t_On = Go("on"), t_Card = Go("card", true);
        Open("Popup_monitor_4", t_Popup, t_Off, t_On, t_Card);

        Type(t_Popup, "48621");
        TestHelpers.Run(2f);
        // A wrong code leaves the monitor off.
        Assert.False(t_On.activeSelf);
        Type(t_Popup, "48612");
        TestHelpers.Run(2.5f);
        Assert.True(t_On.activeSelf && !t_Off.activeSelf && Part<GameObject>(t_Popup, "m_ItemCard").activeSelf);
        // The right code turns the monitor on and shows the card. Taking it hides the room's card
        // object.
        t_Popup.Get_Card();

        Assert.False(t_Card.activeSelf);
    }

    [Fact]
    public void S64_Stand_TakesTheCard_AndGivesItBack()
    {
        Begin(64, "c7_s1_item_card");
        S64_Popup_6 t_Popup = Popup<S64_Popup_6>(0, p => Hide(p, "m_Card"));
        GameObject t_OnStand = Go("card_on_stand");
        InGameScene.GiveItem("c7_s1_item_card");
        Open("Popup_Stand", t_Popup, t_OnStand);

        // Set_Item with nothing in hand leaves the stand empty.
        t_Popup.Set_Item();
        Assert.False(t_OnStand.activeSelf);
        InGameScene.UseItem("c7_s1_item_card");
        t_Popup.Set_Item();
        Assert.True(t_OnStand.activeSelf && !Has("c7_s1_item_card"));
        // A third Set_Item with the card already on the stand gives it back and hides it in the
        // room and in the popup.
        t_Popup.Set_Item();

        Assert.True(Has("c7_s1_item_card") && !t_OnStand.activeSelf && !Part<GameObject>(t_Popup, "m_Card").activeSelf);
    }

    [Fact]
    public void S64_DoorPanel_CardThen59837_UnlocksTheDoor_AndAWrongCodeClears()
    {
        Begin(64, "c7_s1_item_card");
        S64_Popup_7 t_Popup = Popup<S64_Popup_7>(5, p => { p.Set("m_NumImageList", Images(10)); Hide(p, "m_PuzzleObj", "m_ScreenError", "m_ScreenOpen"); });
        GameObject t_Cover = Go("cover", true);
        Obj_Door t_Door = Door(true);
        InGameScene.GiveItem("c7_s1_item_card");
        // The cover comes first and the door second in affectedObjs.
        Open("Popup_DoorPuzzle", t_Popup, t_Cover, t_Door.gameObject);

        InGameScene.UseItem("c7_s1_item_card");
        t_Popup.Use_Item();
        // The card shows the code panel and hides both the popup's cover and the room cover.
        Assert.True(Part<GameObject>(t_Popup, "m_PuzzleObj").activeSelf && !Part<GameObject>(t_Popup, "m_Cover").activeSelf && !t_Cover.activeSelf);
        Type(t_Popup, "59873");
        TestHelpers.Run(2f);
        // After a wrong code and 2 s, the door is still held by the puzzle.
        Assert.True(t_Door.Get_IsPuzzle_UnLock());
        Type(t_Popup, "59837");
        TestHelpers.Run(2.5f);
        // The right code releases the door and closes the popup, so the next tap shows the door
        // open.
        Assert.False(t_Door.Get_IsPuzzle_UnLock() || t_Popup.gameObject.activeSelf);
        InGameScene.Tap(t_Door.gameObject);

        Assert.True(ShownOpen(t_Door));
    }

    // ---- Stage 65 ----

    [Fact]
    public void S65_MonitorCode_14756_TurnsTheMonitorOn_AndAWrongCodeClears()
    {
        Begin(65);
        // Five slots and ten digit images for a five-digit code that is checked without Enter.
        S65_Popup_1 t_Popup = Popup<S65_Popup_1>(5, p => { p.Set("m_NumImageList", Images(10)); Hide(p, "m_ScreenError", "m_ScreenOpen"); });
        GameObject t_Off = Go("off", true), t_On = Go("on");
        Obj_Popup t_Opener = Open("Popup_monitor", t_Popup, t_Off, t_On);

        Type(t_Popup, "14765");
        TestHelpers.Run(2f);
        // A wrong code leaves the off object shown.
        Assert.True(t_Off.activeSelf);
        Type(t_Popup, "14756");
        TestHelpers.Run(2.5f);

        Assert.True(t_On.activeSelf && !t_Off.activeSelf);
        // The right code swaps the room to the on object, switches the opener's collider off and
        // closes the popup.
        Assert.False(Tappable(t_Opener) || t_Popup.gameObject.activeSelf);
    }

    [Fact]
    public void S65_Buttons_FifteenInOrderUncoverTheItem_AWrongOneStartsOver()
    {
        Begin(65);
        // Fifteen buttons and fifteen success marks, all hidden, plus the item and the fail
        // sprite.
        S65_Popup_4 t_Popup = Popup<S65_Popup_4>(15, p => Hide(p, "m_Item", "m_SuccessList", "m_Fail"));
        List<GameObject> t_Marks = Part<List<GameObject>>(t_Popup, "m_SuccessList");
        // Mark 2 is moved so the assert can check that the fail sprite goes to the position of the
        // mark where the sequence broke.
        t_Marks[2].transform.localPosition = new Vector3(30, 0, 0);
        Open("Popup_Buttons", t_Popup);

        Type(t_Popup, "231");
        // In "231" the third press is wrong. Mark 1 stays shown and the fail sprite shows at mark
        // 2's position.
        Assert.True(t_Marks[1].activeSelf && Part<UI2DSprite>(t_Popup, "m_Fail").gameObject.activeSelf);
        Assert.Equal(new Vector3(30, 0, 0), Part<UI2DSprite>(t_Popup, "m_Fail").transform.localPosition);
        TestHelpers.Run(2f);
        // After 2 s every success mark is hidden, so the sequence starts over.
        Assert.DoesNotContain(t_Marks, m => m.activeSelf);
        Type(t_Popup, "233221223343322");
        TestHelpers.Run(1.5f);

        // The full fifteen-press order shows the item and hides the cover after 1.5 s.
        Assert.True(Part<GameObject>(t_Popup, "m_Item").activeSelf && !Part<GameObject>(t_Popup, "m_Cover").activeSelf);
    }

    [Fact]
    public void S65_CardReader_WritesTheCard()
    {
        Begin(65, "c7_s2_item_card_1", "c7_s2_item_card_2");
        S65_Popup_6 t_Popup = Popup<S65_Popup_6>(0, p => Hide(p, "m_Card"));
        GameObject t_Off = Go("off", true), t_On = Go("on"), t_Screen = Go("screen");
        InGameScene.GiveItem("c7_s2_item_card_1");
        Open("Popup_touch2", t_Popup, t_Off, t_On, t_Screen);

        InGameScene.UseItem("c7_s2_item_card_1");
        t_Popup.Set_Item();
        // The first card turns the reader on, shows the screen, hides the off object and is used
        // up.
        Assert.True(t_On.activeSelf && t_Screen.activeSelf && !t_Off.activeSelf && !Has("c7_s2_item_card_1"));
        t_Popup.Set_Item();

        // A second Set_Item hides the screen and gives the written card.
        Assert.True(Has("c7_s2_item_card_2") && !t_Screen.activeSelf);
    }

    [Fact]
    public void S65_DoorPanel_860804Then7958_UnlocksTheDoor_AndAWrongCodeClears()
    {
        Begin(65);
        S65_Popup_8 t_Popup = Popup<S65_Popup_8>(6, p =>
        {
            // Auto fills lists with six entries, so m_NumList2 is cut to its first four, one slot
            // for each digit of the second code.
            p.Set("m_NumImageList", Images(10)).Set("m_NumList2", Part<List<UI2DSprite>>(p, "m_NumList2").Take(4).ToList());
            // The second panel, its number screen and both result screens start hidden.
            Hide(p, "m_Puzzle_2_Obj", "m_ScreenNum2", "m_ScreenError", "m_ScreenOpen");
        });
        Obj_Door t_Door = Door(true);
        Open("Popup_DoorPuzzle", t_Popup, t_Door.gameObject);

        Type(t_Popup, "860840");
        TestHelpers.Run(2f);
        // A wrong first code keeps the second panel hidden.
        Assert.False(Part<GameObject>(t_Popup, "m_Puzzle_2_Obj").activeSelf);
        Type(t_Popup, "860804");
        TestHelpers.Run(1.8f);
        // After the right six digits and 1.8 s, an Enter press and 0.7 s switch from the first
        // panel to the second.
        Press(t_Popup, "Touch_NumPad_Enter");
        TestHelpers.Run(0.7f);
        Assert.True(Part<GameObject>(t_Popup, "m_Puzzle_2_Obj").activeSelf && !Part<GameObject>(t_Popup, "m_Puzzle_1_Obj").activeSelf);
        // Passing the first panel alone does not release the door.
        Assert.True(t_Door.Get_IsPuzzle_UnLock());
        Type(t_Popup, "7958");
        TestHelpers.Run(2.5f);
        // The right four-digit code releases the door and closes the popup, so the next tap shows
        // it open.
        Assert.False(t_Door.Get_IsPuzzle_UnLock() || t_Popup.gameObject.activeSelf);
        InGameScene.Tap(t_Door.gameObject);

        Assert.True(ShownOpen(t_Door));
    }

    [Fact]
    public void S65_Fire_TheBrokenCaseGivesFire_TheHammerOpensTheCase_TheFireLightsTheObject()
    {
        Begin(65, "c7_s2_item_fire_1", "c7_s2_item_hammer", "c7_s2_item_fire_2");
        // A world object with no affected objects. After a tap and 1.1 s it gives the first fire
        // item.
        Obj_ActiveChild t_Broken = World("Broken", -6, 2, false);
        InGameScene.Tap(t_Broken.gameObject);
        TestHelpers.Run(1.1f);
        Assert.True(Has("c7_s2_item_fire_1"));

        Obj_ActiveChild t_Case = World("FireCase", 0, 2, true);
        GameObject t_Opened = Go("opened");
        // The case has b_activeChild set, and its only child is this hidden object, which the
        // hammer must show.
        t_Opened.transform.SetParent(t_Case.transform, false);
        InGameScene.Tap(t_Case.gameObject);
        // A tap with nothing in hand leaves the case closed.
        Assert.False(t_Opened.activeSelf);
        TapWith(t_Case, "c7_s2_item_hammer");
        // The hammer opens the case and stays in the inventory.
        Assert.True(t_Opened.activeSelf && Has("c7_s2_item_hammer"));

        GameObject t_Unlit = Go("unlit", true);
        Obj_ActiveChild t_Fire = World("FireObj", 6, 2, false, t_Unlit);
        TapWith(t_Fire, "c7_s2_item_fire_2");

        // The second fire item hides the unlit object.
        Assert.False(t_Unlit.activeSelf);
    }

    // ---- Stage 66 ----

    [Fact]
    public void S66_KeyboardMessage_OpensTheClearDoor_AndAWrongOneResets()
    {
        Begin(66);
        // Seventeen slots and thirty-six key images. The result screens start hidden.
        S66_Popup_2 t_Popup = Popup<S66_Popup_2>(17, p => { p.Set("m_NumImageList", Images(36)); Hide(p, "m_ScreenError", "m_ScreenOpen"); });
        Obj_Door t_Door = Door(true);
        Open("Popup_monitor_2", t_Popup, t_Door.gameObject);

        // A wrong seventeen-key message leaves no error screen after 2 s and sets m_NumListIndex
        // back to 0.
        Type(t_Popup, "THANKYOUFORPLAYIX");
        TestHelpers.Run(2f);
        Assert.False(Part<GameObject>(t_Popup, "m_ScreenError").activeSelf);
        Assert.Equal(0, Part<int>(t_Popup, "m_NumListIndex"));
        // The accepted message releases the door's puzzle lock, shows the door open and closes the
        // popup after 2.5 s.
        Type(t_Popup, "THANKYOUORPLAYING");
        TestHelpers.Run(2.5f);

        Assert.False(t_Door.Get_IsPuzzle_UnLock());
        Assert.True(ShownOpen(t_Door));
        Assert.False(t_Popup.gameObject.activeSelf);
    }
}
