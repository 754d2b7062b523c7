/*
 * Counts down from 20 minutes, frame by frame, starting in Start. When minutes and seconds both
 * reach zero it plays a sound and shows game over. Set_StopBomb halts the countdown; the getters
 * return the current minutes and seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class S45_BombTimer : MonoBehaviour
{
    private float m_TimeSec = 0f;

    private float m_TimeMin = 20f;

    private void Start()
    {
        StartCoroutine("TimerLoop");
    }

    private IEnumerator TimerLoop()
    {
        while(true)
        {
            yield return null;
            // When the seconds run out, one minute is taken and the seconds reset to 59; e.g. the
            // first frame turns 20:00 into 19:59.
            if(m_TimeSec <= 0)
            {
                m_TimeMin--;
                m_TimeSec = 59;
            }
            else
            {
                m_TimeSec -= 1 * Time.deltaTime;
            }
            if(m_TimeMin <= 0 && m_TimeSec <= 0)
            {
                break;
            }
        }
        if(m_TimeMin <= 0 && m_TimeSec <= 0)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
            InGame_GameOver.GetInstance().Show_GameOver();
        }
    }

    public float Get_Time_Min()
    {
        return m_TimeMin;
    }

    public float Get_Time_Sec()
    {
        return m_TimeSec;
    }

    /// <summary>
    /// Stops every coroutine on this component, so TimerLoop ends without reaching game over.
    /// </summary>
    public void Set_StopBomb()
    {
        StopAllCoroutines();
    }
}
