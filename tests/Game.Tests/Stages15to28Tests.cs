using System;
using System.Collections.Generic;
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;

/// <summary>Stages 15 to 28: world puzzles tapped through TouchController, as the player plays them.</summary>
public class Stages15to28Tests
{
    private static float s_X;

    /// <summary>The stage's world: a main camera and TouchController with its hand and use-item sprite.</summary>
    private static void Scene(int _stage)
    {
        TestHelpers.Reset();
        InGameManager.CurStage = _stage;
        s_X = -8f;
        Camera t_Cam = TestHelpers.Make<Camera>("Main Camera");
        t_Cam.gameObject.tag = "MainCamera";
        TouchHand t_Hand = TestHelpers.Make<TouchHand>("Touch");
        t_Hand.gameObject.AddComponent<Spine.Unity.SkeletonAnimation>();
        Animator t_Use = TestHelpers.Make<Animator>("Touch_UseItem");
        t_Use.gameObject.AddComponent<SpriteRenderer>();
        TestHelpers.Make<TouchController>("TouchController", t => { t.m_UICamera = t_Cam; t.m_Touch = t_Hand.transform; t.m_Touch_UseItem = t_Use; });
    }

    /// <summary>A tappable object: its own spot in a row and a unit box collider.</summary>
    private static T Obj<T>(Action<T> _fill = null) where T : Component
    {
        T t_Obj = TestHelpers.Make<T>(null, _fill);
        t_Obj.transform.position = new Vector3(s_X, 0f, 0f);
        s_X += 1.5f;
        t_Obj.gameObject.AddComponent<BoxCollider2D>();
        return t_Obj;
    }

    private static GameObject Go(bool _active = false)
    {
        GameObject t_Go = new GameObject();
        t_Go.SetActive(_active);
        return t_Go;
    }

    private static Animator Ani() { return TestHelpers.Make<Animator>(null, a => a.enabled = false); }

    private static List<Sprite> Nums() { return Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("num_" + i)).ToList(); }

    /// <summary>A press and a release over the object, one frame each.</summary>
    private static void Tap(Component _obj, int _times = 1)
    {
        Vector3 p = _obj.transform.position;
        float x = (p.x / (5f * 16f / 9f) + 1f) * 640f, y = (p.y / 5f + 1f) * 360f;
        for (int i = 0; i < _times; i++)
        {
            Input.PressMouse(x, y);
            TestHelpers.Run(1f / 60f);
            Input.ReleaseMouse(x, y);
            TestHelpers.Run(1f / 60f);
        }
    }

    /// <summary>The success animation has played: its end event shows the door.</summary>
    private static void AssertDoor(MonoBehaviour _puzzle, GameObject _door)
    {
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
        Obj_Door t_Door = Obj<Obj_Door>(d => { d.name = "Door_Clear"; d.Set("direction", Enum.ToObject(typeof(Obj_Door).GetNestedType("Direction", System.Reflection.BindingFlags.NonPublic), 2)); });
        new GameObject("Open").transform.SetParent(t_Door.transform, false);
        t_Door.transform.GetChild(0).gameObject.SetActive(false);
        t_Door.gameObject.SetActive(false);
        S15_BasePuzzle t_Puzzle = TestHelpers.Make<S15_BasePuzzle>(null, p => p.Set("m_TextAniList", new List<Animator> { Ani(), Ani(), Ani(), Ani() }).Set("m_SuccessAni", Ani()).Set("m_Door", t_Door.gameObject));
        var t_Buttons = Enumerable.Range(1, 4).Select(i => Obj<S15_BasePuzzleButton>(b => b.Set("m_BasePuzzle", t_Puzzle).Set("m_ButtonOn", Go()).Set("m_Index", i))).ToList();

        Tap(t_Buttons[0]);
        Tap(t_Buttons[1]); // refused while the first press's check is pending
        TestHelpers.Run(0.6f);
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
}
