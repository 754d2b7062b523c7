/*
 * Blocks input while the door animation plays. When the animation ends, it clears the flag, shows
 * m_Door and sends it a Find message.
 */
using COMMON;
using UnityEngine;

public class S47_Door : MonoBehaviour
{
    [SerializeField]
    GameObject m_Door = null;

    public void Ani_Start()
    {
        Common.Shared.m_isPopupAni = true;
    }

    public void Ani_End()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        Common.Shared.m_isPopupAni = false;
        m_Door.SetActive(true);
        m_Door.SendMessage("Find");
    }
}
