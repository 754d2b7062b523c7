/*
 * Drives the scene that InGameScene builds in shared static fields. Each test resets that state,
 * builds a stage, places world objects and then taps, drags or calls the inventory and popup
 * handlers. It checks sprites, slot contents, touch blocking, the popup state count and whether
 * the camera is on. TestHelpers.Run advances frames, so the waits after pickups, combines and
 * popup closes let timed animations finish before the next assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class InGameTests
{
    private static Inventory Inven { get { return InGameScene.Inventory; } }

    /// <summary>
    /// Empty slots report the name "Empty", as the inventory test asserts.
    /// </summary>
    private static string Slot(int _index) { return Inven.m_SlotList[_index].Get_ItemName(); }

    /// <summary>
    /// Counts the states on AndroidButton_Manager's stack; each shown popup pushes one and each
    /// close pops one.
    /// </summary>
    private static int Popups { get { return AndroidButton_Manager.GetInstance().Get_StateCount(); } }

    private static bool CameraOn { get { return ProCamera2D.Instance.enabled; } }

    [Fact]
    public void StageStartsWithItsNumbersAndBlocksTouchUntilTheEndEvent()
    {
        // Reset comes first because InGameScene's fields and the managers it reaches are static
        // and outlive a test.
        TestHelpers.Reset();
        string[] coins = { "c2_s8_item_coin_0938", "c2_s8_item_coin_3273", "c2_s8_item_coin_5729", "c2_s8_item_coin_7279", "c2_s8_item_coin_9041", "c2_s8_item_coin" };
        // Open rather than Build, so the start animation is still up when the first assertions
        // run.
        InGameScene.Open(19, coins);

        Assert.Equal(19, InGameManager.CurStage);
        Assert.Equal("num_2", TestHelpers.Get<UI2DSprite>(InGameScene.StartAni, "m_ChapterNum").sprite2D.name);
        Assert.Equal("num_5", TestHelpers.Get<UI2DSprite>(InGameScene.StartAni, "m_SubStageNum").sprite2D.name);
        Assert.True(InGameScene.Touch.IsNoTouch);
        // Stage 19 starts with these six items in the first six slots, in this order.
        Assert.Equal(coins, Enumerable.Range(0, 6).Select(Slot));

        // Calling the animation's end event by hand is what lifts the touch block and hides the
        // start animation.
        InGameScene.StartAni.StartAniEnd();
        Assert.False(InGameScene.Touch.IsNoTouch);
        Assert.False(InGameScene.StartAni.gameObject.activeSelf);

        // A second reset and build in the same test, to check that stage 62 also starts with its
        // item in slot 0.
        TestHelpers.Reset();
        InGameScene.Build(62, "c6_s9_item_web_fly1");
        Assert.Equal("c6_s9_item_web_fly1", Slot(0));
    }

    [Fact]
    public void OnlyATapOnTheOpenWorldReachesTheObject()
    {
        TestHelpers.Reset();
        InGameScene.Build(2);
        Sprite on = Resources.Load<Sprite>("drawer_on");
        // Place adds a SpriteRenderer with no sprite, so a null sprite means the drawer has not
        // reacted yet.
        Obj_Normal_repeat drawer = InGameScene.Place<Obj_Normal_repeat>("drawer", 2, 1, o => o.Set("m_ObjSpriteOn", on));
        SpriteRenderer sprite = drawer.GetComponent<SpriteRenderer>();

        // Releasing one world unit away from the press is a drag and not a tap, so the drawer
        // stays unchanged.
        InGameScene.Drag(drawer.gameObject, 1f);
        Assert.Null(sprite.sprite);
        InGameScene.Touch.IsNoTouch = true;
        InGameScene.Tap(drawer.gameObject);
        Assert.Null(sprite.sprite);
        InGameScene.Touch.IsNoTouch = false;
        // With the inventory open, a world tap does not reach the drawer, even though touch is
        // unblocked.
        InGameScene.Manager.Show_Inventory();
        InGameScene.Tap(drawer.gameObject);
        Assert.Null(sprite.sprite);

        InGameScene.Manager.Popup_Close();
        InGameScene.Tap(drawer.gameObject);
        Assert.Same(on, sprite.sprite);
    }

    /// <summary>
    /// The coin is given first so that it fills slot 0, and the picked key must then land in slot
    /// 1.
    /// </summary>
    [Fact]
    public void TappedItemGoesToTheFirstEmptySlotAndHiddenItemsShowAndHide()
    {
        TestHelpers.Reset();
        InGameScene.Build(2, "item_key", "item_coin");
        InGameScene.GiveItem("item_coin");
        // The key starts inactive, as a hidden item. Its own collider is listed to be switched off
        // when it is picked up.
        Obj_Item key = InGameScene.Place<Obj_Item>("item_key", 3, 1, o => o.b_canEnableSprite = true, false);
        key.Set("m_ObjColliderOffList", new List<Collider2D> { key.GetComponent<Collider2D>() });
        Obj_Item coin = InGameScene.Place<Obj_Item>("item_coin", 6, 1, null, false);
        Sprite open = Resources.Load<Sprite>("box_open");
        Obj_Normal box = InGameScene.Place<Obj_Normal>("box", 3, 1, o => o.Set("m_ObjSpriteOn", open).Set("hided_Obj_Items", new[] { key, coin }));
        // Moves the box back to z 1, behind the key that shares its x and y, so the later tap on
        // that point picks the key.
        box.transform.position = new Vector3(3, 1, 1);
        // The Under child is added after Place and starts inactive; tapping the cover should
        // activate it.
        Obj_ActiveChild cover = InGameScene.Place<Obj_ActiveChild>("cover", -4, 1, o => o.Set("b_activeChild", true));
        GameObject under = new GameObject("Under");
        under.transform.SetParent(cover.transform, false);
        under.SetActive(false);

        // The first tap on the box shows both hidden items and swaps in the open sprite.
        InGameScene.Tap(box.gameObject);
        Assert.True(key.gameObject.activeSelf && coin.gameObject.activeSelf);
        Assert.Same(open, box.GetComponent<SpriteRenderer>().sprite);

        InGameScene.Tap(key.gameObject);
        Assert.Equal("item_key", Slot(1));
        Assert.True(Inven.m_GetItemAni.gameObject.activeSelf);
        // The get-item image object takes the picked item's name.
        Assert.Equal("item_key", Inven.m_GetItemImage.name);
        Assert.False(key.GetComponent<SpriteRenderer>().enabled);
        Assert.False(key.GetComponent<Collider2D>().enabled);

        // This waits out the pickup animation. A second tap on the box hides the coin, which is
        // still in the world, and clears its sprite again.
        TestHelpers.Run(1.1f);
        InGameScene.Tap(box.gameObject);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Null(box.GetComponent<SpriteRenderer>().sprite);
        InGameScene.Tap(cover.gameObject);
        Assert.True(under.activeSelf);
    }

    [Fact]
    public void InventorySelectsObservesCombinesAndDismantles()
    {
        TestHelpers.Reset();
        // These recipe files are written under Resources for stage 70 only, and the finally block
        // deletes them so that no other test reads them.
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Stage_70");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "CombineData.xml"), "<CombineData><Item><Name>item_rope_hook</Name><NeedItem>item_rope,item_hook</NeedItem></Item><Item><Name>item_box</Name><NeedItem>item_key,item_paper</NeedItem></Item></CombineData>");
        File.WriteAllText(Path.Combine(dir, "DismantleData.xml"), "<DismantleData><Item><Name>item_box</Name><ResultItem>item_key,item_paper</ResultItem></Item></DismantleData>");
        try
        {
            InGameScene.Build(70, "item_rope", "item_hook", "item_box", "item_rope_hook", "item_key", "item_paper");
            // Given one after another, the items fill slots 0, 1 and 2.
            foreach (string item in new[] { "item_rope", "item_hook", "item_box" }) InGameScene.GiveItem(item);
            // Emptying the last slot and reading slot 10 checks that an untouched slot reads
            // "Empty".
            Inven.m_SlotList[11].Set_Empty();
            Assert.Equal("Empty", Inven.m_SlotList[10].Get_ItemName());
            // This puts the box in use; later assertions check whether combining and dismantling
            // keep or clear that state.
            InGameScene.UseItem("item_box");

            InGameScene.Manager.Show_Inventory();
            Assert.True(Inven.transform.GetChild(0).gameObject.activeSelf);
            Inven.m_SlotList[0].Select_Item();
            Assert.True(Inven.m_SelectEffectList[0].activeSelf);
            Assert.True(Inven.m_Button_Use.activeSelf);
            Inven.Click_ObserveButton();
            // Observe shows the "_big" sprite, which comes from the data list's observe list.
            Assert.Equal("item_rope_big", Inven.m_BigSelectItem.sprite.name);
            Inven.Popup_Close();
            Assert.False(Inven.m_BG_Observe.activeSelf);

            Inven.m_SlotList[0].Select_Item();
            Inven.m_SlotList[1].Select_Item();
            Inven.Click_CombineButton();
            TestHelpers.Run(3.1f);
            // Rope and hook become rope_hook, placed after the remaining box, and the third slot
            // is left empty.
            Assert.Equal(new[] { "item_box", "item_rope_hook", "Empty" }, Enumerable.Range(0, 3).Select(Slot));
            Assert.True(Inven.IsUsingItem("item_box"));

            Inven.m_SlotList[0].Select_Item();
            Inven.m_SlotList[1].Select_Item();
            // Box with rope_hook has no recipe, so the combine only clears the selection and its
            // effect.
            Inven.Click_CombineButton();
            Assert.Empty(Inven.m_SelectItemList);
            Assert.False(Inven.m_SelectEffectList[0].activeSelf);

            Inven.m_SlotList[0].Select_Item();
            Inven.Click_DismantleButton();
            TestHelpers.Run(1.1f);
            // The box splits into key and paper after rope_hook. Since the box was the item in
            // use, nothing is in use afterwards.
            Assert.Equal(new[] { "item_rope_hook", "item_key", "item_paper" }, Enumerable.Range(0, 3).Select(Slot));
            Assert.False(Inven.IsExistUsingItem());

            TestHelpers.Run(2f);
            InGameScene.UseItem("item_key");
            InGameScene.Manager.Show_Inventory();
            Inven.m_SlotList[1].Select_Item();
            Inven.m_SlotList[2].Select_Item();
            // Key and paper match the item_box recipe. Using the key is cleared once the key is
            // consumed.
            Inven.Click_CombineButton();
            TestHelpers.Run(1.1f);
            Assert.False(Inven.IsExistUsingItem());
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void UsedItemShowsAtTheFingerOnTheObjectThatNeedsIt()
    {
        TestHelpers.Reset();
        InGameScene.Build(1, "s1_pendant1");
        // Stage 1 opens its tutorial after the start animation, so it is read to its close before
        // any world tap.
        InGameScene.ReadTutorial();
        Sprite placed = Resources.Load<Sprite>("pendant_placed");
        Obj_Normal holder = InGameScene.Place<Obj_Normal>("pendant1", -2, 0, o => o.Set("m_ObjSpriteOn", placed));
        InGameScene.GiveItem("s1_pendant1");

        // Without the item in use, the tap leaves the holder unchanged.
        InGameScene.Tap(holder.gameObject);
        Assert.Null(holder.GetComponent<SpriteRenderer>().sprite);

        InGameScene.UseItem("s1_pendant1");
        Assert.True(Inven.IsUsingItem("s1_pendant1"));
        // Use closes the inventory, so no popup state is left on the stack.
        Assert.Equal(0, Popups);
        Assert.True(Inven.m_UseItemAni.activeSelf);
        // The use button is built separately and wired to the inventory's use animation and image,
        // so that press and release scale that image to 0.8 and back to 1.
        Button_Inven button = TestHelpers.Make<Button_Inven>("Button_UseItem", b => b.Set("m_Spine_UseItemAni", Inven.m_UseItemAni).Set("m_UseItem", Inven.m_UseItemImage.transform));
        button.UseItemState_Press();
        Assert.Equal(0.8f, Inven.m_UseItemImage.transform.localScale.x);
        button.UseItemState_Release();
        Assert.Equal(1f, Inven.m_UseItemImage.transform.localScale.x);

        // With the pendant in use, the tap shows it at the finger at the holder's x, sets the
        // placed sprite and consumes the slot.
        InGameScene.Tap(holder.gameObject);
        Animator atFinger = InGameScene.Touch.m_Touch_UseItem;
        Assert.True(atFinger.gameObject.activeSelf);
        Assert.Equal("s1_pendant1", atFinger.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(-2f, atFinger.transform.position.x, 3);
        Assert.Same(placed, holder.GetComponent<SpriteRenderer>().sprite);
        Assert.False(Inven.IsExistUsingItem());
        Assert.Equal("Empty", Slot(0));
    }

    [Fact]
    public void LockedRoomDoorOpensWithItsKeyAndMovesTheCameraToTheNextRoom()
    {
        TestHelpers.Reset();
        InGameScene.Build(7, "s7_storge_key");
        // A Next door (direction 1) at (4, 0) that leads to room 2.
        Obj_Door door = InGameScene.Door("Door_Room2", 1, 4, 0, 2);
        InGameScene.Tap(door.gameObject);
        InGameScene.Tap(door.gameObject);
        Assert.False(door.transform.GetChild(0).gameObject.activeSelf);

        // The same two taps as before, but with the key in use the door now shows open.
        InGameScene.GiveItem("s7_storge_key");
        InGameScene.UseItem("s7_storge_key");
        InGameScene.Tap(door.gameObject);
        InGameScene.Tap(door.gameObject);
        Assert.True(door.transform.GetChild(0).gameObject.activeSelf);
        // A tap on the open door starts the room change: a trigger, blocked touch and numeric
        // boundaries off.
        InGameScene.Tap(door.gameObject);
        Assert.Contains("ChangeRoom", InGameScene.Room.GetComponent<Animator>().Triggers);
        Assert.True(InGameScene.Touch.IsNoTouch);
        Assert.False(InGameScene.Boundaries.UseNumericBoundaries);

        // Calls the animator's events by hand, in order. After them, the camera target sits at x
        // 35 in room 2, and touch and boundaries are restored.
        InGameScene.Room.MoveRoom();
        InGameScene.Room.MoveRoomEnd();
        Assert.Equal(35f, InGameScene.CameraTarget.localPosition.x);
        Assert.Equal(2, InGameScene.Room.Get_RoomNum());
        Assert.False(InGameScene.Touch.IsNoTouch);
        Assert.True(InGameScene.Boundaries.UseNumericBoundaries);
    }

    [Fact]
    public void PopupObjectOpensItsPopupAndTakesItsResult()
    {
        TestHelpers.Reset();
        InGameScene.Build(2, "item_coin");
        GameObject popupObj = new GameObject("S2_Popup_1");
        popupObj.SetActive(false);
        UI_Popup_Base popup = popupObj.AddComponent<UI_Popup_Base>();
        GameObject locked = new GameObject("Lock"), unlocked = new GameObject("Unlock");
        // A Clear door (direction 2) held by a puzzle lock, listed as the popup's third affected
        // object.
        Obj_Door door = InGameScene.Door("Door_Clear", 2, 4, 0, 1, d => d.Set("m_isPuzzleLock", true));
        Obj_Popup obj = InGameScene.Place<Obj_Popup>("Popup_lock", -3, 0, o => o.Set("m_UI_Popup_Base", popup)
            .Set("affectedObjs", new List<GameObject> { locked, unlocked, door.gameObject }));

        // Added without waiting, so the tap that follows lands while the pickup animation still
        // plays and does not open the popup.
        InGameScene.Inventory.Add_Item("item_coin");
        InGameScene.Tap(obj.gameObject);
        Assert.False(popup.gameObject.activeSelf);
        TestHelpers.Run(1f);

        InGameScene.Tap(obj.gameObject);
        Assert.True(popup.gameObject.activeSelf);
        // The popup's success callback is read from its private field and must belong to the
        // tapped object; calling it with 0 hides the first affected object and shows the second.
        Action<int> success = TestHelpers.Get<Action<int>>(popup, "m_SuccessFunc");
        Assert.Same(obj, success.Target);
        success(0);
        Assert.False(locked.activeSelf);
        Assert.True(unlocked.activeSelf);
        Assert.False(door.Get_IsPuzzle_UnLock());
    }

    [Fact]
    public void CameraStaysOffUntilTheLastPopupCloses()
    {
        TestHelpers.Reset();
        InGameScene.Build(2);
        Assert.True(CameraOn);

        InGameScene.Manager.Show_Inventory();
        // Two popups are open, and clearing the touch block alone does not turn the camera back
        // on.
        InGameScene.Manager.Show_PopupExit();
        Assert.False(CameraOn);
        InGameScene.Touch.IsNoTouch = false;
        Assert.False(CameraOn);

        // Closing one popup still leaves the camera off; Escape closes the last one, which empties
        // the stack and turns the camera on.
        InGameScene.Manager.Popup_Close();
        TestHelpers.Run(0.5f);
        Assert.False(CameraOn);
        Input.PressKey(KeyCode.Escape);
        TestHelpers.Run(0.5f);
        Assert.Equal(0, Popups);
        Assert.True(CameraOn);
    }
}
