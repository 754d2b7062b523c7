/*
 * Tracks the player's lives and animates a fill bar and a heart to match. Damage lowers the count
 * and starts DamageLoop, which drains the bar toward count / UserData.hp and then picks the
 * outcome. At one life the heart animation changes and LifeColorLoop pulses the bar; at zero the
 * game-over object is activated; otherwise any pulse stops. Life_Reset refills the count to
 * UserData.hp and LifeResetLoop animates the bar back up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class InGame_HpController : MonoBehaviour
{
    [SerializeField]
    private SkeletonAnimation m_SpineHeart;

    [SerializeField]
    private UILabel m_Life;

    [SerializeField]
    private UI2DSprite m_LifeBar;

    [SerializeField]
    private GameObject m_InGame_GameOver;

	private static InGame_HpController instance = null;
	public static InGame_HpController GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof (InGame_HpController)) as InGame_HpController;
			if (!instance) {
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}

    private void Start() {
        // Replaces the field default of 5 with UserData.hp, so the bar's full value and the count
        // share the same maximum.
        m_LifeCount = UserData.hp;
        m_SpineHeart.AnimationName = "ani_1_1";
        m_Life.text = m_LifeCount.ToString();
        m_LifeBar.fillAmount = 1;
    }

    private float m_ColorTime;
    private int m_LifeCount = 5;
    /// <summary>
    /// Drain speed scales with the hit size, so any hit takes about one second: with hp 5 and a hit
    /// of 2, the bar drops 0.4 at 0.4 per second.
    /// </summary>
    private float m_Damage = 1;
    public void Damage( int _damage = 1) {
        m_Damage = _damage;
        // Floored at zero, so damage larger than the remaining lives still reaches game over.
        m_LifeCount -= _damage;
        if (m_LifeCount < 0)
        {
            m_LifeCount = 0;
        }
        m_Life.text = m_LifeCount.ToString();
        // Started by name so it matches the name-based StopCoroutine calls; two hits close
        // together run two loops at once, and both stop at the same count-based target.
        StartCoroutine("DamageLoop");
    }

    IEnumerator DamageLoop() {
        while (true)
        {
            yield return null;
            m_LifeBar.fillAmount -= (1.0f / UserData.hp) * Time.deltaTime * m_Damage;
            // The target fill is count / hp; for example, hp 5 with 3 lives left gives 0.6, and
            // the overshoot from the last frame is snapped back to it.
            if (m_LifeBar.fillAmount <= (1.0f / UserData.hp) * m_LifeCount)
            {
                m_LifeBar.fillAmount = (1.0f / UserData.hp) * m_LifeCount;
                if (m_LifeCount == 1) {
                    m_SpineHeart.AnimationName = "ani_1_2";
                    StartCoroutine("LifeColorLoop");
                }else if(m_LifeCount == 0){
                    GameObject _Room1Popup1 = GameObject.Find("Room1_Popup_1");
                    if (_Room1Popup1 != null)
                    {
                        _Room1Popup1.SendMessage("GameOver_SoundOff");
                    }
                    m_InGame_GameOver.SetActive(true);
                }else {
                    StopCoroutine("LifeColorLoop");
                    m_LifeBar.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Ping-pongs m_ColorTime between 0 and 1 at one unit per second, lerping the bar between white
    /// and black until it is stopped by name. Because m_ColorTime is a field, a restart resumes
    /// from the last value.
    /// </summary>
    IEnumerator LifeColorLoop() {
        bool _colorCheck = false;
        while (true)
        {
            yield return null;
            m_LifeBar.color = Color.Lerp(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f), m_ColorTime);

            if (!_colorCheck)
            {
                m_ColorTime += 1.0f * Time.deltaTime;
                if (m_ColorTime >= 1.0f)
                {
                    _colorCheck = true;
                }
            }
            else {
                m_ColorTime -= 1.0f * Time.deltaTime;
                if (m_ColorTime <= 0.0f)
                {
                    _colorCheck = false;
                }
            }
        }
    }

    /// <summary>
    /// The count changes at once; the bar catches up over time in LifeResetLoop, and Room1_Popup_1,
    /// when present, gets the sound turned back on.
    /// </summary>
    public void Life_Reset() {
        m_LifeCount = UserData.hp;
        m_Life.text = m_LifeCount.ToString();
        m_SpineHeart.AnimationName = "ani_1_1";
        StartCoroutine("LifeResetLoop");

        GameObject _Room1Popup1 = GameObject.Find("Room1_Popup_1");
        if (_Room1Popup1 != null)
        {
            _Room1Popup1.SendMessage("GameOver_SoundOn");
        }
    }

    IEnumerator LifeResetLoop()
    {
        while (true)
        {
            yield return null;
            // Refills at 2 / hp per second, so with hp 5 an empty bar takes 2.5 seconds to fill.
            m_LifeBar.fillAmount += (1.0f / UserData.hp) * (Time.deltaTime * 2.0f);
            if (m_LifeBar.fillAmount >= (1.0f / UserData.hp) * m_LifeCount)
            {
                m_LifeBar.fillAmount = (1.0f / UserData.hp) * m_LifeCount;
                // Life_Reset set the count to UserData.hp just before, so reaching this target
                // stops the low-life pulse and restores the white bar.
                if (m_LifeCount == UserData.hp)
                {
                    StopCoroutine("LifeColorLoop");
                    m_LifeBar.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                break;
            } 
        }
    }

    public int Get_LifeCount() {
        return m_LifeCount;
    }
}
