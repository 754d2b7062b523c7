/*
 * Handles one hit at a time. It shows the damage animation chosen by index and takes lives through
 * InGame_HpController. It then shakes the camera, and after two seconds DamageEnd runs the stored
 * handler and hides the animation. Both IsDamage and Common.Shared.m_isPopupAni stay true for that
 * window, so other code can hold input until the damage ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using COMMON;

public class DamageController : MonoBehaviour
{
    [SerializeField]
    private List<SkeletonAnimation> m_SpineDamageList = new List<SkeletonAnimation>();

    private vv_Handler Handler;

    private int m_Index;

	private static DamageController instance;
	/// <summary>
	/// Falls back to FindObjectOfType when Awake has not yet run, and logs an error and returns
	/// null when none exists.
	/// </summary>
	public static DamageController GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof (DamageController)) as DamageController;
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


    /// <summary>
    /// Static, so it can be read without an instance; Show_DamageType_1 sets it and DamageEnd
    /// clears it.
    /// </summary>
    private static bool m_isDamage = false;
    public static bool IsDamage
    {
        get
        {
            return m_isDamage;
        }
        set
        {
            m_isDamage = value;
        }
    }

    public void Show_DamageType_1(int _typeIndex , vv_Handler _handler ) {

        // This must come before Handler and m_Index are replaced below; otherwise the pending
        // handler would be lost and DamageEnd would hide the new animation instead of the old one.
        if (IsInvoking("DamageEnd"))
        {
            CancelInvoke("DamageEnd");
            DamageEnd();
        }
        Handler = _handler;
        m_isDamage = true;

        m_Index = _typeIndex;
        m_SpineDamageList[m_Index].gameObject.SetActive(true);
        m_SpineDamageList[m_Index].AnimationName = "<None>";
        Common.Shared.m_isPopupAni = true;

        // Type 5 removes every remaining life, for example 3 lives give Damage(3) and reach zero;
        // every other type removes one.
        if (_typeIndex == 5)
        {
            InGame_HpController.GetInstance().Damage(InGame_HpController.GetInstance().Get_LifeCount());
        }
        else
        {
            InGame_HpController.GetInstance().Damage(1);
        }
        InGame_CameraController.GetInstance().Set_DamageShake(false);
        // A second call within two seconds first ends the previous damage: its handler runs and its
        // animation is hidden.
        Invoke("DamageEnd", 2.0f);
    }

    private void DamageEnd() {
        if (Handler != null)
        {
            Handler();
        }
        m_isDamage = false;
        Common.Shared.m_isPopupAni = false;
        m_SpineDamageList[m_Index].gameObject.SetActive(false);
    }

}
