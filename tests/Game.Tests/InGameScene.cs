using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// What "Scene_InGame" holds, written out: cameras, touch, rooms, inventory, item data, the start
/// animation and the clear/exit/review popups, with their fields filled as the inspector would. The
/// UI sits under UIRoot, far from the rooms, so world taps reach only world objects.
/// Use: TestHelpers.Reset(); InGameScene.Build(stage, "item_a", ...); Place world objects; Tap them.
/// </summary>
public static class InGameScene
{
    public static InGameManager Manager;
    public static TouchController Touch;
    public static InGame_CameraController CameraController;
    public static ProCamera2DNumericBoundaries Boundaries;
    public static Transform CameraTarget, UIRoot;
    public static ChangeRoom Room;
    public static Inventory Inventory;
    public static InGame_DataList DataList;
    public static UI_GetItem GetItem;
    public static InGameStartAni StartAni;
    public static Popup_Clear Clear;
    public static Popup_InGameExit Exit;
    public static Popup_Review Review;
    public static RightTop_Menu Menu;
    public static TutorialController Tutorial;

    /// <summary>Builds the scene for a stage whose item data knows these items, runs the start animation and calls its end event.</summary>
    public static void Build(int stage, params string[] items)
    {
        Open(stage, items);
        StartAni.StartAniEnd();
    }

    /// <summary>Whether the item lies in an inventory slot.</summary>
    public static bool Has(string item) { return Inventory.m_SlotList.Any(s => !s.Get_IsEmpty() && s.Get_ItemName() == item); }

    /// <summary>Whether the door shows open: its child 0 is the open door.</summary>
    public static bool ShownOpen(Obj_Door door) { return door.transform.GetChild(0).gameObject.activeSelf; }

    /// <summary>n blank digit sprites, num_0 up, as a keypad's image list holds them.</summary>
    public static List<Sprite> Images(int n) { return Enumerable.Range(0, n).Select(i => Resources.Load<Sprite>("num_" + i)).ToList(); }

    /// <summary>A plain object under the UI root, as a popup's parts sit there.</summary>
    public static GameObject Go(string name, bool active = false)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(UIRoot, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>Presses the popup's buttons whose handlers are named.</summary>
    public static void Press(object popup, params string[] handlers)
    {
        foreach (string h in handlers) popup.GetType().GetMethod(h).Invoke(popup, null);
    }

    /// <summary>Reads stage 1's tutorial, which opens when the start animation ends, through to its close: Yes on each text.</summary>
    public static void ReadTutorial()
    {
        TestHelpers.Run(1.1f);
        Tutorial.Set_Yes(); Tutorial.Set_Yes(); Tutorial.Set_Yes();
        TestHelpers.Run(1f);
    }

    /// <summary>Builds the scene and runs one second of frames: the start animation is still up and touch is blocked.</summary>
    public static void Open(int stage, params string[] items)
    {
        COMMON.Common.Shared.m_SelectStage = stage;
        UIRoot = new GameObject("UI Root").transform;
        UIRoot.position = new Vector3(0, 1000, 0);
        Camera uiCamera = Add<Camera>("UI Camera", UIRoot);
        CameraTarget = new GameObject("CameraTarget").transform;
        CameraTarget.localPosition = new Vector3(0, 0.4f, 0);

        GameObject cam = Inactive("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<ProCamera2D>();
        Boundaries = cam.AddComponent<ProCamera2DNumericBoundaries>();
        CameraController = cam.AddComponent<InGame_CameraController>().Set("m_UICamera", uiCamera);
        cam.SetActive(true);

        Transform hand = Add<SkeletonAnimation>("Touch", null).transform;
        hand.gameObject.AddComponent<TouchHand>();
        GameObject useItem = Inactive("Touch_UseItem", null);
        useItem.AddComponent<SpriteRenderer>();
        Animator useItemAni = useItem.AddComponent<Animator>();
        Touch = Add<TouchController>("TouchController", null, t => { t.m_UICamera = uiCamera; t.m_Touch = hand; t.m_Touch_UseItem = useItemAni; t.m_InGame_CameraController = CameraController; });

        GameObject room = Inactive("ChangeRoom", UIRoot);
        room.AddComponent<Animator>();
        Room = room.AddComponent<ChangeRoom>().Set("m_ProCamera2DNumericBoundaries", Boundaries);
        room.SetActive(true);

        Menu = Add<RightTop_Menu>("RightTop_Menu", UIRoot, m =>
        {
            m.m_Menu = Child("Menu", m.transform); m.m_Close = Child("Close", m.transform, false);
            m.m_GodHandOff = Child("GodHandOff", m.transform); m.m_GodHandOn = Child("GodHandOn", m.transform, false); m.m_GodHandOnFree = Child("GodHandOnFree", m.transform, false);
            m.m_Hint = Child("Hint", m.transform);
            m.m_HintAskPopupController = Add<HintAskPopupController>("HintAskPopupController", UIRoot, h => h.Set("m_UI_Popup_Base", Popup<UI_Popup_Base>("HintAskPopup", null))
                .Set("m_Title", Add<UILabel>("Title", h.transform)).Set("m_Text", Add<UILabel>("Text", h.transform)).Set("m_Yes", Add<UILabel>("Yes", h.transform)).Set("m_No", Add<UILabel>("No", h.transform)));
        });
        Inventory = MakeInventory();
        DataList = Add<InGame_DataList>("InGame_DataList", null, d => d
            .Set("m_InvenItemList", items.Select(i => Resources.Load<Sprite>(i)).ToList())
            .Set("m_ObservItemList", items.Select(i => Resources.Load<Sprite>(i + "_big")).ToList()));
        GetItem = Add<UI_GetItem>("UI_GetItem", UIRoot, g =>
        {
            g.gameObject.AddComponent<Animator>();
            g.Set("m_Image", Add<UI2DSprite>("Image", g.transform)).Set("m_SpineItemGet_InvenButton", Add<SkeletonAnimation>("Spine", g.transform))
             .Set("m_Collider", Add<BoxCollider2D>("Collider", g.transform)).Set("m_CloseCollider", Add<BoxCollider2D>("CloseCollider", g.transform, c => c.enabled = false))
             .Set("m_Inventory", Inventory);
        });
        StartAni = Add<InGameStartAni>("InGameStartAni", UIRoot, s => s
            .Set("m_ChapterNum", Add<UI2DSprite>("ChapterNum", s.transform)).Set("m_StageNum", Add<UI2DSprite>("StageNum", s.transform))
            .Set("m_SubChapterNum", Add<UI2DSprite>("SubChapterNum", s.transform)).Set("m_SubStageNum", Add<UI2DSprite>("SubStageNum", s.transform))
            .Set("m_ChapterImageList", Enumerable.Range(1, 8).Select(i => Resources.Load<Sprite>("num_" + i)).ToList())
            .Set("m_StageImageList", Enumerable.Range(1, 14).Select(i => Resources.Load<Sprite>("num_" + i)).ToList()));

        Clear = Popup<Popup_Clear>("Popup_Clear", p => p.Set("m_ClearObj", Child("ClearObj", p.transform)).Set("m_Title_Clear", Child("Title_Clear", p.transform))
            .Set("m_Button_Home", Child("Button_Home", p.transform)).Set("m_Button_Next", Child("Button_Next", p.transform)).Set("m_Button_Replay", Child("Button_Replay", p.transform)));
        Exit = Popup<Popup_InGameExit>("Popup_InGameExit", null);
        Review = Popup<Popup_Review>("Popup_Review", p => p.Set("m_Text", Add<UILabel>("Text", p.transform)));
        Tutorial = Add<TutorialController>("TutorialController", UIRoot, t => t
            .Set("m_TutoPopup", Add<SkeletonAnimation>("TutoPopup", t.transform, p => p.gameObject.AddComponent<UI_Popup_Base>(), false))
            .Set("m_TextAni", Add<Animator>("TextAni", t.transform)).Set("m_Text", Add<UILabel>("Text", t.transform)));
        Manager = Add<InGameManager>("InGameManager", null, m =>
        {
            m.m_InGame_CameraController = CameraController; m.m_Inventory = Inventory; m.m_InGameReview = Review;
            m.m_InGameClear = Child("InGameClear", m.transform, false);
            m.Set("m_Popup_Exit", Exit).Set("m_Popup_Clear", Clear);
        });
        TestHelpers.Run(1f);
    }

    /// <summary>A world object holding T, with a sprite and a 1x1 box collider, at (x, y); its serialized arrays start empty, as the
    /// inspector leaves them, and fill runs before Awake.</summary>
    public static T Place<T>(string name, float x, float y, Action<T> fill = null, bool active = true) where T : Component
    {
        GameObject go = Inactive(name, null);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        T c = go.AddComponent<T>();
        for (Type t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        fill?.Invoke(c);
        go.SetActive(active);
        return c;
    }

    /// <summary>A door (direction 0 Prev, 1 Next, 2 Clear, 3 SecretClear) with its closed sprite and its hidden open-door child 0.</summary>
    public static Obj_Door Door(string name, int direction, float x, float y, int moveRoomNum = 1, Action<Obj_Door> fill = null)
    {
        return Place<Obj_Door>(name, x, y, d =>
        {
            Child("Open", d.transform, false);
            FieldInfo dir = typeof(Obj_Door).GetField("direction", BindingFlags.Instance | BindingFlags.NonPublic);
            dir.SetValue(d, Enum.ToObject(dir.FieldType, direction));
            d.m_MoveRoomNum = moveRoomNum;
            fill?.Invoke(d);
        });
    }

    /// <summary>Presses and releases the pointer over the object, through TouchController, and lets the frames run.</summary>
    public static void Tap(GameObject worldObject) { Drag(worldObject, 0f); }

    /// <summary>Presses over the object and releases dx world units to the right of it.</summary>
    public static void Drag(GameObject worldObject, float dx)
    {
        Vector2 a = ToScreen(worldObject.transform.position), b = ToScreen(worldObject.transform.position + new Vector3(dx, 0, 0));
        Input.PressMouse(a.x, a.y);
        TestHelpers.Run(0.1f);
        Input.ReleaseMouse(b.x, b.y);
        TestHelpers.Run(0.1f);
    }

    /// <summary>Puts the item in the inventory and waits for its pickup animation to end.</summary>
    public static void GiveItem(string itemName)
    {
        Inventory.Add_Item(itemName);
        TestHelpers.Run(1.1f);
    }

    /// <summary>Opens the inventory from its button, selects the item's slot and presses Use.</summary>
    public static void UseItem(string itemName)
    {
        Manager.Show_Inventory();
        Inventory.m_SlotList.First(s => s.Get_ItemName() == itemName).Select_Item();
        Inventory.Click_UseButton();
        TestHelpers.Run(0.5f);
    }

    private static Vector2 ToScreen(Vector3 world)
    {
        Camera cam = Camera.main;
        Vector3 d = world - cam.transform.position;
        return new Vector2((d.x / (cam.orthographicSize * cam.aspect) + 1f) / 2f * Screen.width, (d.y / cam.orthographicSize + 1f) / 2f * Screen.height);
    }

    private static Inventory MakeInventory()
    {
        GameObject go = Inactive("Inventory", UIRoot);
        go.AddComponent<Animator>();
        Inventory inv = go.AddComponent<Inventory>();
        Transform panel = Child("Panel", go.transform, false).transform;
        for (int i = 0; i < 12; i++)
        {
            Inven_Slot slot = Add<Inven_Slot>("Slot_" + i, panel, s => s.gameObject.AddComponent<Animator>());
            Add<UI2DSprite>("Empty", Child("Frame", slot.transform).transform, null, false);
            inv.m_SlotList.Add(slot);
        }
        for (int i = 0; i < 3; i++) inv.m_SelectEffectList.Add(Child("SelectEffect_" + i, panel, false));
        inv.m_BG_ItemList = Child("BG_ItemList", panel);
        inv.m_BG_Observe = Child("BG_Observe", panel, false);
        inv.m_BigSelectItem = Add<SpriteRenderer>("BigSelectItem", inv.m_BG_Observe.transform);
        inv.m_Button_Use = Child("Button_Use", panel, false);
        inv.m_Button_Com = Child("Button_Com", panel, false);
        inv.m_Button_Dis = Child("Button_Dis", panel, false);
        inv.m_Button_Obs = Child("Button_Obs", panel, false);
        inv.m_Button_ObsOn = Child("Button_ObsOn", panel, false);
        inv.m_InvenButtonUI2DSprite = Add<UI2DSprite>("Button_Inven", UIRoot, b => b.gameObject.AddComponent<UIButton>());
        inv.m_UseItemAni = Child("UseItemAni", UIRoot, false);
        inv.m_UseItemImage = Add<SpriteRenderer>("Empty", inv.m_UseItemAni.transform);
        GameObject getItemAni = Inactive("GetItemAni", UIRoot);
        inv.m_GetItemAni = getItemAni.AddComponent<Animator>();
        inv.m_GetItemImage = Add<SpriteRenderer>("GetItemImage", getItemAni.transform);
        inv.m_Effect = Add<SkeletonAnimation>("Effect", UIRoot);
        go.SetActive(true);
        return inv;
    }

    private static T Popup<T>(string name, Action<T> fill) where T : UI_Popup_Base
    {
        GameObject go = Inactive(name, UIRoot);
        go.AddComponent<Animator>();
        T p = go.AddComponent<T>();
        fill?.Invoke(p);
        return p;
    }

    private static T Add<T>(string name, Transform parent, Action<T> fill = null, bool active = true) where T : Component
    {
        GameObject go = Inactive(name, parent);
        T c = go.AddComponent<T>();
        fill?.Invoke(c);
        go.SetActive(active);
        return c;
    }

    private static GameObject Inactive(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(false);
        return go;
    }

    private static GameObject Child(string name, Transform parent, bool active = true)
    {
        GameObject go = Inactive(name, parent);
        go.SetActive(active);
        return go;
    }
}
