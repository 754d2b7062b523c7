/*
 * Popup whose Get_Item reports result 0 through m_SuccessFunc.
 */
using COMMON;
using UnityEngine;

public class S42_Popup_2 : UI_Popup_Base
{
	public void Get_Item()
	{
		m_SuccessFunc(0);
	}
}
