/*
 * Shows the chapter and stage number sprites for the selected stage while the start animation
 * plays. Touch and popups stay blocked until StartAniEnd releases them, hides the object and opens
 * the stage 1 tutorial.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameStartAni : MonoBehaviour {

	[SerializeField] UI2DSprite m_ChapterNum;
	[SerializeField] UI2DSprite m_StageNum;
	[SerializeField] UI2DSprite m_SubChapterNum;
	[SerializeField] UI2DSprite m_SubStageNum;
	[SerializeField] List<Sprite> m_ChapterImageList = new List<Sprite>();
	[SerializeField] List<Sprite> m_StageImageList = new List<Sprite>();

	void Start () {
		int iChapter = 1;
		int iStage = COMMON.Common.Shared.m_SelectStage;
		// Subtracts the chapter sizes 14, 14, 8, 11, 6, 10 and 3 in turn. Stage 30 becomes chapter
		// 3, stage 2 (30-14-14), and any stage past 66 stays in chapter 8.
		if (iStage > 14)
		{
			iChapter++;
			iStage = iStage - 14;
			if (iStage > 14)
			{
				iChapter++;
				iStage = iStage - 14;
				if (iStage > 8)
				{
					iChapter++;
					iStage = iStage - 8;
					if (iStage > 11)
					{
						iChapter++;
						iStage = iStage - 11;
						if (iStage > 6)
						{
							iChapter++;
							iStage = iStage - 6;
							if (iStage > 10)
							{
								iChapter++;
								iStage = iStage - 10;
								if (iStage > 3)
								{
									iChapter++;
									iStage = iStage - 3;
								}
							}
						}
					}
				}
			}
		}

		m_ChapterNum.sprite2D = m_ChapterImageList [iChapter - 1];
		m_SubChapterNum.sprite2D = m_ChapterNum.sprite2D;

		m_StageNum.sprite2D = m_StageImageList [iStage - 1];
		m_SubStageNum.sprite2D = m_StageNum.sprite2D;

		// Touch is blocked only after half a second, while the popup flag takes effect at once.
		Invoke ("NoTouch", 0.5f);
		COMMON.Common.Shared.m_isPopupAni = true;
	}

	void NoTouch()
	{
		TouchController.GetInstance ().IsNoTouch = true;
	}

	public void Sound_InGameStart()
	{
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_InGameStart);
	}

	public void StartAniEnd()
	{
		TouchController.GetInstance ().IsNoTouch = false;
		COMMON.Common.Shared.m_isPopupAni = false;
		// Stage 1's tutorial starts once the start animation is over.
		if (InGameManager.CurStage == 1)
			TutorialController.GetInstance ().Show_TutoPopup (COMMON.eTutorial_State.eStage_1_Tuto_1);
		gameObject.SetActive (false);
	}
}
