/*
 * An animation-driven death sequence. It blocks input while playing, then clears the shared flag
 * and shows game over.
 */
using COMMON;
using UnityEngine;

public class S47_DieTop : MonoBehaviour
{
    public void Ani_Start()
    {
        Common.Shared.m_isPopupAni = true;
    }

    public void Set_GameOver()
    {
        Common.Shared.m_isPopupAni = false;
        InGame_GameOver.GetInstance().Show_GameOver();
    }
}
