/*
 * Pillow that, when tapped while no popup animation runs, plays a sound, raises the shared
 * animation lock and enables its Animator; the lock stays raised until Move_End clears it.
 */
using UnityEngine;
using COMMON;

public class S34_Pillow : Obj_ExistHidedItem
{
	[SerializeField]
	private Animator m_Pillow;
	[SerializeField]
	private Collider2D m_ItemCollider;

	/// <summary>
	/// Returns false with no side effects while the lock is set, so repeated taps cannot restart
	/// the animation.
	/// </summary>
	protected override bool IsCanFind()
	{
		if (Common.Shared.m_isPopupAni)
			return false;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
		Common.Shared.m_isPopupAni = true;
		m_Pillow.enabled = true;

		return true;
	}

	public void Move_End()
	{
		Common.Shared.m_isPopupAni = false;
	}

    public void Push_Button()
    {
    }

    public void Release_Button()
    {
    }

    public override void Find()
    {

        if (IsCanFind())
        {

        }
    }

    public override void FindPress()
    {
        Push_Button();
    }

    void Update()
    {
        if(Input.GetMouseButtonUp(0))
            Release_Button();
    }
}
