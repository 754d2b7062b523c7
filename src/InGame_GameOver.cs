/*
 * Plays the game-over sequence. Show_GameOver marks a popup animation, blocks touch and starts one
 * coroutine that runs three stages in order. First a black backdrop fades in at 0.5 alpha per
 * second (about two seconds), then the game-over background fades in at 1.0 per second. Last, the
 * title steps through its sprite list every 0.2 seconds. At the end the popup flag is cleared and
 * the clear popup is shown in game-over mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGame_GameOver : MonoBehaviour
{
    private static InGame_GameOver instance = null;

    [SerializeField]
    private List<Sprite> m_TitleSpriteList = new List<Sprite>();

    [SerializeField]
    private GameObject m_GameOverObj;

    [SerializeField]
    private UI2DSprite m_BlackBG;

    [SerializeField]
    private UI2DSprite m_GameOverBG;

    [SerializeField]
    private UI2DSprite m_GameOverTitle;

    [SerializeField]
    private Popup_Clear m_Popup_Clear;

    void OnEnable()
    {

    }

	 public static InGame_GameOver GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof (InGame_GameOver)) as InGame_GameOver;
			if (!instance) {
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}

    private int m_SpriteIndex;
    private float m_ColorAlpha;
    public void Show_GameOver()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        m_GameOverObj.SetActive(true);
        TouchController.GetInstance().IsNoTouch = true;
        // Reset here because the same field carries alpha through both fades.
        m_ColorAlpha = 0;
        StartCoroutine("BlackBGLoop");
    }

    IEnumerator BlackBGLoop() 
    {
        while(true)
        {
            yield return null;
            // The color is applied before the increment, so the last alpha drawn in each fade is
            // the final value still below 1.
            m_BlackBG.color = new Color(0.0f, 0.0f, 0.0f , m_ColorAlpha);
            m_ColorAlpha += 0.5f * Time.deltaTime;
            if (m_ColorAlpha >= 1.0f) break;
            
        }
        // Restarts the shared alpha for the second fade.
        m_ColorAlpha = 0;
        while(true)
        {
            yield return null;
            m_GameOverBG.color = new Color(1.0f, 1.0f, 1.0f , m_ColorAlpha);
            m_ColorAlpha += 1.0f * Time.deltaTime;
            if (m_ColorAlpha >= 1.0f) break;
        }
        m_GameOverTitle.gameObject.SetActive(true);
        // Starts at index 1, so element 0 is never assigned here; with four sprites, indices 1, 2
        // and 3 show 0.2 seconds apart and the loop then ends.
        m_SpriteIndex = 1;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            m_GameOverTitle.sprite2D = m_TitleSpriteList[m_SpriteIndex];
            m_SpriteIndex++;
            if (m_SpriteIndex >= m_TitleSpriteList.Count) break;
        }
        COMMON.Common.Shared.m_isPopupAni = false;
        m_Popup_Clear.Show_Popup();
        m_Popup_Clear.Set_GameOver();
    }
}
