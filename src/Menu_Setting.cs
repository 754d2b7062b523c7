/*
 * Plays the common button sound effect through SoundManager when its button is pressed.
 */
using UnityEngine;

public class Menu_Setting : MonoBehaviour 
{
	public void Button_Sound()
	{
		SoundManager.GetInstance ().Play_Common_SE ( COMMON.eSE.eSE_Button );
	}
}
