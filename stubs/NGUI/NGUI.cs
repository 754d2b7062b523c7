// Stand-in for the NGUI UI plug-in: widgets that hold their values (label text, sprite, colour, size, fill, toggle value, panel view) and EventDelegate lists that call their delegates.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    /// <summary>Host: the size of the panel's clipped view.</summary>
    public Vector2 viewSize = new Vector2(100, 100);

    public Vector2 GetViewSize() { return viewSize; }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.gray;
}

/// <summary>A callback that a widget calls: a delegate, or a method named on a target as the inspector sets it.</summary>
[Serializable]
public class EventDelegate
{
    private readonly Action m_Callback;

    public EventDelegate(Action callback) { m_Callback = callback; }

    public EventDelegate(MonoBehaviour target, string methodName) { m_Callback = () => target.SendMessage(methodName); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.m_Callback?.Invoke();
    }
}
