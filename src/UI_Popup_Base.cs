using System;
using COMMON;
using UnityEngine;

/// <summary>
/// Base of every popup: shows itself onto the back-button stack, hides with its "Hide" animation
/// and reports puzzle results to whoever opened it through Set_Func.
/// </summary>
public class UI_Popup_Base : MonoBehaviour
{
    /// <summary>
    /// Called with a result index; its meaning belongs to the opener (Obj_Popup.Success).
    /// </summary>
    protected Action<int> m_SuccessFunc;
    protected Action<int> m_FailFunc;

    /// <summary>
    /// Set by a popup once its puzzle is solved. The base never clears it.
    /// </summary>
    protected bool m_IsSuccess = false;

    /// <summary>
    /// Marks a puzzle popup that RightTop_Menu may offer the god hand for.
    /// </summary>
    public bool m_IsPuzzlePopup = false;

    protected Animator m_PopupAni;

    /// <summary>
    /// Length of the "Hide" animation. Its end event is not sent here, so Hide_Popup_End is invoked
    /// after this time instead.
    /// </summary>
    private float m_HideTime = 0.3f;

    public void Set_Func(Action<int> _successFunc, Action<int> _failFunc)
    {
        m_SuccessFunc = _successFunc;
        m_FailFunc = _failFunc;
    }

    public bool Get_IsSuccess()
    {
        return m_IsSuccess;
    }

    public virtual void Show_Popup()
    {
        if (Common.Shared.m_isPopupAni)
        {
            return;
        }
        Show_NoAniCheck_Popup();
    }

    /// <summary>
    /// Shows the popup even while another popup animation is running.
    /// </summary>
    public void Show_NoAniCheck_Popup()
    {
        gameObject.SetActive(true);
        if (m_PopupAni == null)
        {
            m_PopupAni = GetComponent<Animator>();
        }
        if (m_PopupAni != null)
        {
            m_PopupAni.SetTrigger("Show");
        }
        AndroidButton_Manager.GetInstance().PushState(gameObject);
        if (m_IsPuzzlePopup)
        {
            RightTop_Menu.GetInstance().Show_GodHand(false);
        }
    }

    /// <summary>
    /// Closes the popup on top of the back-button stack, which is this one while it is in front.
    /// </summary>
    public virtual void Popup_Close()
    {
        AndroidButton_Manager.GetInstance().PopState();
    }

    /// <summary>
    /// Called by AndroidButton_Manager.PopState. Input waits on the flag until Hide_Popup_End.
    /// </summary>
    public virtual void Pop_Hide_Popup()
    {
        Common.Shared.m_isPopupAni = true;
        if (m_PopupAni == null)
        {
            m_PopupAni = GetComponent<Animator>();
        }
        if (m_PopupAni != null)
        {
            m_PopupAni.SetTrigger("Hide");
            Invoke("Hide_Popup_End", m_HideTime);
        }
        else
        {
            Hide_Popup_End();
        }
    }

    public virtual void Hide_Popup_End()
    {
        Common.Shared.m_isPopupAni = false;
        gameObject.SetActive(false);
        if (m_IsPuzzlePopup)
        {
            RightTop_Menu.GetInstance().Show_GodHand(false);
        }
    }

    /// <summary>
    /// Solves the puzzle at once. A popup with no solved layout of its own ends as a solved puzzle
    /// does: it reports 0 to its opener and closes.
    /// </summary>
    public virtual void GodHand()
    {
        m_IsSuccess = true;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }

    /// <summary>
    /// Sent by RightTop_Menu through SendMessage.
    /// </summary>
    void Use_GodHand()
    {
        GodHand();
    }

    /// <summary>
    /// Plays a scene gimmick's step on this popup's own animation (the stage 3 rails, the stage 5
    /// wall), as the trigger "Gimic_" and the step, e.g. "Gimic_0".
    /// </summary>
    public void Set_Gimic(int _index)
    {
        if (m_PopupAni == null)
        {
            m_PopupAni = GetComponent<Animator>();
        }
        if (m_PopupAni != null)
        {
            m_PopupAni.SetTrigger("Gimic_" + _index.ToString());
        }
    }
}
