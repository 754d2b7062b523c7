/*
 * Holds a stage's popup objects and attaches a UI popup to the object at a given list index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

/*
 * State - Object - Obj - ui_Popup 연결
 */

public class InGame_Stage : MonoBehaviour
{
    public List<Obj> m_Obj_Popup = new List<Obj>();

    public void Connet_Popup(int _index, UI_Popup_Base _ui_Popup_Base)
    {
        m_Obj_Popup[_index].m_UI_Popup_Base = _ui_Popup_Base;
    }
}
