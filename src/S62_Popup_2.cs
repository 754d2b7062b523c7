/*
 * Animates the spider with one coroutine whose phase is held in m_AniIndex. Phase 0 idles on
 * sprites 0 to 2. Using the web-fly item switches to phase 1, which plays sprites 3 to 6. The
 * spider then moves to a fixed position while cycling sprites 10 down to 6, and plays 6 down to 3.
 * Finally it enables the item collider, clears the shared animation flag and idles again. Use_Item
 * sets that flag, so other input waits until this point. Get_Item reports code 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S62_Popup_2 : UI_Popup_Base
{
	[SerializeField] Collider2D m_WebCollider;
	[SerializeField] UI2DSprite m_Spider;
	[SerializeField] GameObject m_Fly;

	int m_SpriteIndex = 0;

	/// <summary>
	/// Holds the coroutine phase: 0 idle, 1 first frames, 2 moving, 3 closing frames, 4 idle after
	/// the item is revealed. Only Use_Item changes it from outside the coroutine.
	/// </summary>
	int m_AniIndex = 0;

	[SerializeField] Collider2D m_ItemCollider;

	[SerializeField] List<Sprite> m_SpiderSpriteList = new List<Sprite>();

	// Started on each enable, since hiding the popup stops it.
	void OnEnable()
	{
		StartCoroutine("Loop");
	}

	IEnumerator Loop()
	{
		WaitForSeconds _WaitForSeconds = new WaitForSeconds(0.3f);
		
		// The idle loop ends only when Use_Item sets phase 1, and the change is noticed after the
		// current 0.3 s wait.
		while (m_AniIndex == 0)
		{
			yield return _WaitForSeconds;
			
			m_Spider.sprite2D = m_SpiderSpriteList[m_SpriteIndex];
			
			m_SpriteIndex += 1;
			
			if(m_SpriteIndex > 2)
				m_SpriteIndex = 0;
		}
		
		m_SpriteIndex = 3;

		while (m_AniIndex == 1)
		{
			yield return _WaitForSeconds;
			
			m_Spider.sprite2D = m_SpiderSpriteList[m_SpriteIndex];
			
			m_SpriteIndex++;
			
			if(m_SpriteIndex > 6)
			{
				m_AniIndex = 2;
				break;
			}
		}

		Vector3 _StartPos = m_Spider.transform.localPosition;
		Vector3 _EndPos = new Vector3(146.1f, 90.3f, 0f);
		
		float _time = 0;
		int _aniFrameCount = 0;

		m_SpriteIndex = 10;

		while (m_AniIndex == 2)
		{
			yield return null;

			m_Spider.transform.localPosition = Vector3.Lerp(_StartPos, _EndPos, _time);

			// At 0.2 per second, _time passes 1 after about five seconds, which ends the move. The
			// last Lerp uses the value from before this increment.
			_time += 0.2f * Time.deltaTime;

			++_aniFrameCount;
			// The sprite advances every 21 frames, so its pace follows the frame rate rather than
			// elapsed time. It counts from 10 down to 6 and then wraps back to 10.
			if(_aniFrameCount > 20)
			{
				_aniFrameCount = 0;

				m_Spider.sprite2D = m_SpiderSpriteList[m_SpriteIndex];
				
				m_SpriteIndex--;
				
				if(m_SpriteIndex < 6)
					m_SpriteIndex = 10;
			}
			
			if(_time > 1f)
			{
				m_AniIndex = 3;
				break;
			}
		}

		m_SpriteIndex = 6;

		while (m_AniIndex == 3)
		{
			yield return _WaitForSeconds;
			
			m_Spider.sprite2D = m_SpiderSpriteList[m_SpriteIndex];
			
			m_SpriteIndex--;
			
			if(m_SpriteIndex < 3)
			{
				m_AniIndex = 4;
				break;
			}
		}

		m_ItemCollider.enabled = true;

		COMMON.Common.Shared.m_isPopupAni = false;

		while (m_AniIndex == 4)
		{
			yield return _WaitForSeconds;
			
			m_Spider.sprite2D = m_SpiderSpriteList[m_SpriteIndex];
			
			m_SpriteIndex += 1;
			
			if(m_SpriteIndex > 2)
				m_SpriteIndex = 0;
		}
	}

	public void Use_Item()
	{
		if(m_IsSuccess == true)
			return;
		
		if(COMMON.Common.Shared.m_isPopupAni == true)
			return;

		if(Inventory.Shared.IsUsingItem("c6_s9_item_web_fly1") == true)
		{
			//사용아이템 처리 스프라이트 처리 하기
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			Inventory.Shared.RemoveUsingItem();

			m_AniIndex = 1;

			m_Fly.SetActive(true);

			m_WebCollider.enabled = false;

			COMMON.Common.Shared.m_isPopupAni = true;

			m_SuccessFunc(0);
		}
	}

	public void Get_Item()
	{
		m_SuccessFunc(1);
	}
}
