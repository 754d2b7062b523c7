/*
 * Six-slot code entry on a 36-key pad: each key stores its index in the next empty slot and shows
 * that key's sprite there. Del clears the last slot, and filling the sixth slot submits
 * automatically. SolutionCheck joins the stored indices into a string and compares it with
 * m_Solution. A match hides the entry display and shows the open screen; a mismatch fades all
 * slots out in ErrorLoop and then empties them. The shared animation lock holds input during the
 * fade and for the second before SuccessEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using COMMON;

public class S34_Popup_3 : UI_Popup_Base {
	private const string m_Solution = "192812222412";

	[SerializeField]
	private GameObject m_NumObj;

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	/// <summary>
	/// Holds the count of filled slots, which is also the slot the next key writes to; it stays
	/// within 0 to 6.
	/// </summary>
	private int m_NumListIndex;

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// Holds the key index stored in each slot, with -1 for empty. Start creates six entries, and
	/// ErrorLoop indexes this list by m_NumList position, so both lists need the same six slots.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	private StringBuilder m_SolutionString = new StringBuilder();

	[SerializeField]
	private GameObject m_ScreenOpen;

	[SerializeField]
	private AnimationCurve m_AnimationCurve;
	private float m_ErrorTimer;
	private float m_ErrorTime = 1.66f;

	void Start()
	{
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
	}

	private void Set_Num(int _index)
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		// Accepts a key only while fewer than six slots are filled. m_NumImageList must hold a
		// sprite for every index up to 35.
		if(m_NumListIndex + 1 <= 6)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S12_snd_e43_02);

			m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
			m_NumList[m_NumListIndex].gameObject.SetActive(true);

			// The index is stored rather than the key's label, so Touch_NumPad_1 stores 0 and
			// Touch_NumPad_0 stores 9.
			m_NumCountList[m_NumListIndex] = _index;

			m_NumListIndex++;
			if(m_NumListIndex == 6)
			{
				Touch_NumPad_Enter();
			}
		}
	}

	public void Touch_NumPad_1()
	{
		Set_Num(0);
	}

	public void Touch_NumPad_2()
	{
		Set_Num(1);
	}

	public void Touch_NumPad_3()
	{
		Set_Num(2);
	}

	public void Touch_NumPad_4()
	{
		Set_Num(3);
	}

	public void Touch_NumPad_5()
	{
		Set_Num(4);
	}

	public void Touch_NumPad_6()
	{
		Set_Num(5);
	}

	public void Touch_NumPad_7()
	{
		Set_Num(6);
	}

	public void Touch_NumPad_8()
	{
		Set_Num(7);
	}

	public void Touch_NumPad_9()
	{
		Set_Num(8);
	}

	public void Touch_NumPad_0()
	{
		Set_Num(9);
	}

	public void Touch_NumPad_Q()
	{
		Set_Num(10);
	}

	public void Touch_NumPad_W()
	{
		Set_Num(11);
	}

	public void Touch_NumPad_E()
	{
		Set_Num(12);
	}

	public void Touch_NumPad_R()
	{
		Set_Num(13);
	}

	public void Touch_NumPad_T()
	{
		Set_Num(14);
	}

	public void Touch_NumPad_Y()
	{
		Set_Num(15);
	}

	public void Touch_NumPad_U()
	{
		Set_Num(16);
	}

	public void Touch_NumPad_I()
	{
		Set_Num(17);
	}

	public void Touch_NumPad_O()
	{
		Set_Num(18);
	}

	public void Touch_NumPad_P()
	{
		Set_Num(19);
	}

	public void Touch_NumPad_A()
	{
		Set_Num(20);
	}

	public void Touch_NumPad_S()
	{
		Set_Num(21);
	}

	public void Touch_NumPad_D()
	{
		Set_Num(22);
	}

	public void Touch_NumPad_F()
	{
		Set_Num(23);
	}

	public void Touch_NumPad_G()
	{
		Set_Num(24);
	}

	public void Touch_NumPad_H()
	{
		Set_Num(25);
	}

	public void Touch_NumPad_J()
	{
		Set_Num(26);
	}

	public void Touch_NumPad_K()
	{
		Set_Num(27);
	}

	public void Touch_NumPad_L()
	{
		Set_Num(28);
	}

	public void Touch_NumPad_Z()
	{
		Set_Num(29);
	}

	public void Touch_NumPad_X()
	{
		Set_Num(30);
	}

	public void Touch_NumPad_C()
	{
		Set_Num(31);
	}

	public void Touch_NumPad_V()
	{
		Set_Num(32);
	}

	public void Touch_NumPad_B()
	{
		Set_Num(33);
	}

	public void Touch_NumPad_N()
	{
		Set_Num(34);
	}

	public void Touch_NumPad_M()
	{
		Set_Num(35);
	}

	public void Touch_NumPad_Del()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		if(m_NumListIndex - 1 >= 0)
		{
			m_NumListIndex--;
			m_NumList[m_NumListIndex].gameObject.SetActive(false);
			m_NumCountList[m_NumListIndex] = -1;
		}
	}

	public void Touch_NumPad_Enter()
	{
		SolutionCheck();
	}

	public void SolutionCheck()
	{
		if (m_IsSuccess || Common.Shared.m_isPopupAni)
			return;

		m_SolutionString.Remove(0, m_SolutionString.Length);
		for (int i = 0; i < m_NumCountList.Count; ++i)
		{
			// Indices are appended as decimal numbers with no separator: keys O then 1 (indices 18
			// and 0) give "180", so keys from index 10 upward add two characters. Empty slots are
			// skipped, so Enter with fewer entries compares a shorter string.
			if(m_NumCountList[i] >= 0)
				m_SolutionString.Append(m_NumCountList[i]);
		}

		// Raised before comparing so the pad stays locked through either the error fade or the
		// success delay.
		Common.Shared.m_isPopupAni = true;

		if (m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S14_snd_e03);
			m_IsSuccess = true;
			m_NumObj.gameObject.SetActive(false);
			m_ScreenOpen.SetActive(true);
			Invoke("SuccessEnd", 1.0f);
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
			StartCoroutine("ErrorLoop");
		}
	}

	IEnumerator ErrorLoop()
	{
		while (m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;
			for(int i = 0; i < m_NumList.Count; ++i)
			{
				m_NumList[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1.0f), new Color(1f, 1f, 1f, 0.0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
			}
			m_ErrorTimer += Time.deltaTime;
		}

		m_ErrorTime = 1.66f;
		m_ErrorTimer = 0.0f;
		for (int i = 0; i < m_NumList.Count; ++i)
		{
			m_NumList[i].color = new Color(1f, 1f, 1f, 1.0f);
			m_NumList[i].gameObject.SetActive(false);
			m_NumCountList[i] = -1;
		}

		m_NumListIndex = 0;
		Common.Shared.m_isPopupAni = false;
	}

	void SuccessEnd()
	{
		// Only releases the lock; m_IsSuccess stays true, so the pad ignores keys from here on.
		Common.Shared.m_isPopupAni = false;
	}
}
