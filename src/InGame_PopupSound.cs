/*
 * Both popup sound hooks are empty and do nothing when called.
 */
using UnityEngine;

public class InGame_PopupSound : MonoBehaviour
{
    public void Show_PopupSound()
    {
    }

    public void Hide_PopupSound()
    {
    }
}
