/*
 * Shrinks the use-item transform to 0.8 scale on press and restores 1.0 on release, but only while
 * the Spine use-item animation object is active.
 */
using UnityEngine;

public class Button_Inven : MonoBehaviour {

	[SerializeField] GameObject m_Spine_UseItemAni;
	[SerializeField] Transform m_UseItem;

	public void UseItemState_Press()
	{
		if (m_Spine_UseItemAni.activeSelf)
		{
			m_UseItem.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}

	public void UseItemState_Release()
	{
		if (m_Spine_UseItemAni.activeSelf)
		{
			m_UseItem.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}
}
