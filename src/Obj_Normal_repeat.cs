/*
 * Handles objects that react to every touch. IsCanFind only plays a stage- and name-specific sound
 * and always returns true. Find then toggles the sprite and calls ShowHidedItem with no argument.
 */
using System;
using UnityEngine;
using COMMON;

public class Obj_Normal_repeat : Obj_ExistHidedItem
{
	private bool m_isLock = true;

	protected override bool IsCanFind()
	{
		switch (InGameManager.CurStage)
		{
			case 4:
				if (name.Equals("drawer_01"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
				}
				break;
			case 35:
				if (name.Equals("drawer1_1"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				}
				else if (name.Equals("drawer2_1"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				}
				else if (name.Equals("drawer3_1"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);
				}
				else if (name.Equals("cupboard1"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
				}
				else if (name.Equals("fridge"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
				}
				break;
			default:
				break;
		}
		return true;
	}

	public override void Find()
	{
		if (IsCanFind())
		{
			// Stage 3 and every other stage take the same path, calling ShowHidedItem with no
			// argument after each sprite toggle.
			Sprite_OnOff();
			switch (InGameManager.CurStage)
			{
				case 3:
					ShowHidedItem();
					break;
				default:
					ShowHidedItem();
					break;
			}
		}
	}
}
