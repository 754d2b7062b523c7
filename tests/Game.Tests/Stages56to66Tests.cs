using System.Collections.Generic;
using UnityEngine;
using COMMON;
using Xunit;

public class Stages56to66Tests
{
    /// <summary>The stage's popup, hidden as in its scene, and the world object that opens it, tapped once.</summary>
    private static void Stage(int stage)
    {
        TestHelpers.Reset();
        Common.Shared.m_SelectStage = stage;
        InGameManager.CurStage = stage;
    }

    private static T Open<T>(string opener, int listSize, System.Action<T> fill, params GameObject[] affected) where T : UI_Popup_Base
    {
        T popup = TestHelpers.Auto<T>(typeof(T).Name, listSize, fill);
        popup.gameObject.SetActive(false);
        Obj_Popup obj = TestHelpers.Make<Obj_Popup>(opener, o => o.Set("m_UI_Popup_Base", popup).Set("affectedObjs", new List<GameObject>(affected)));
        obj.SendMessage("Find");
        TestHelpers.Run(0.1f);
        return popup;
    }

    private static Obj_Door ClearDoor()
    {
        Obj_Door door = TestHelpers.Make<Obj_Door>("Door_Clear", d => d.Set("direction", 2).Set("m_isPuzzleLock", true));
        new GameObject("Open").transform.SetParent(door.transform);
        door.transform.GetChild(0).gameObject.SetActive(false);
        return door;
    }

    private static List<Sprite> Sprites(int n)
    {
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < n; i++) list.Add(new Sprite { name = "sprite_" + i });
        return list;
    }

    private static void Press(object popup, string keys, string prefix = "Touch_NumPad_")
    {
        foreach (char k in keys)
        {
            popup.GetType().GetMethod(prefix + k).Invoke(popup, null);
            TestHelpers.Run(0.05f);
        }
    }

    [Fact]
    public void S66_the_keyboard_message_opens_the_clear_door_and_a_wrong_one_resets()
    {
        Stage(66);
        Obj_Door door = ClearDoor();
        S66_Popup_2 popup = Open<S66_Popup_2>("Popup_monitor_2", 17, p => p.Set("m_NumImageList", Sprites(36)), door.gameObject);
        Press(popup, "THANKYOUFORPLAYIX");
        TestHelpers.Run(2f);
        Assert.False(TestHelpers.Get<GameObject>(popup, "m_ScreenError").activeSelf);
        Assert.Equal(0, TestHelpers.Get<int>(popup, "m_NumListIndex"));

        Press(popup, "THANKYOUORPLAYING");
        TestHelpers.Run(2.5f);
        Assert.False(door.Get_IsPuzzle_UnLock());
        Assert.True(door.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(popup.gameObject.activeSelf);
    }
}
