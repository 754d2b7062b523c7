/*
 * Forwards pointer input on this object to inspector-set delegate lists: a press passes
 * m_OnPressFuc to EventDelegate.Execute and a release passes m_OnReleaseFuc.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public class ButtonEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public List<EventDelegate> m_OnPressFuc = new List<EventDelegate>();

    public List<EventDelegate> m_OnReleaseFuc = new List<EventDelegate>();

    public void OnPointerDown(PointerEventData eventData)
    {
        EventDelegate.Execute(m_OnPressFuc);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        EventDelegate.Execute(m_OnReleaseFuc);
    }
}
