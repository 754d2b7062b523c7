/*
 * A stove with a switch, a pot slot and a fish animation. Switching on fades the flame in and
 * reports 0. If a pot was placed and the fish has not been taken, the lit pot appears, and half a
 * second later Fish_Ani steps the fish through its stages, shows the water and reports 3.
 * Switching off fades the flame out, reports 1 and hides the lit pot. The shared m_isPopupAni lock
 * is set before each fade or animation and cleared by whichever coroutine or invoked method ends
 * it.
 */
using COMMON;
using System.Collections;
using UnityEngine;

public class S55_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_SwitchOff;
    [SerializeField]
    private GameObject m_SwitchOn;
    [SerializeField]
    private Collider2D m_ItemArea;
    [SerializeField]
    private UI2DSprite m_Fire;
    [SerializeField]
    private GameObject m_Pot;
    [SerializeField]
    private Animator m_PotOn;
    [SerializeField]
    private Animator m_Fish_1;
    [SerializeField]
    private Animator m_Fish_2;
    [SerializeField]
    private Animator m_Fish_3;
    [SerializeField]
    private GameObject m_Water;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    /// <summary>
    /// Each fade has its own duration and timer pair, so the fade-in and fade-out keep separate
    /// progress.
    /// </summary>
    private float m_ErrorTime = 1.66f;
    private float m_ErrorTimer = 0;
    [SerializeField]
    private AnimationCurve m_AnimationCurve2;
    private float m_ErrorTime2 = 1.0f;
    private float m_ErrorTimer2 = 0;
    private bool m_IsGetItem = false;

    public void Switch_On()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        // The switch toggles; each direction holds the lock until its fade coroutine releases it.
        if(m_SwitchOff.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S6_snd_e14);
            m_SwitchOff.SetActive(false);
            m_SwitchOn.SetActive(true);
            Common.Shared.m_isPopupAni = true;
            StartCoroutine("FireLoop_On");
            m_SuccessFunc(0);
        }
        else
        {
            m_SwitchOff.SetActive(true);
            m_SwitchOn.SetActive(false);
            Common.Shared.m_isPopupAni = true;
            StartCoroutine("FireLoop_Off");
            m_SuccessFunc(1);
        }
    }
    void Pot_Show()
    {
        Common.Shared.m_isPopupAni = true;
        StartCoroutine("Fish_Ani");
    }
    void Pot_Hide()
    {
        m_PotOn.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
    }
    public void Use_Item()
    {
        if (m_IsSuccess)
            return;

        if (Common.Shared.m_isPopupAni)
            return;

        // The pot can be placed only while the flame object is inactive, that is, before the first
        // switch-on or after a fade-out has finished.
        if (m_Fire.gameObject.activeSelf)
            return;

        if(Inventory.Shared.IsUsingItem("c6_s2_item_pot1_2")==true)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S5_snd_s5_02);
            m_ItemArea.enabled = false;
            m_Pot.SetActive(true);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_SuccessFunc(2);
        }
    }

    /// <summary>
    /// Runs about 2.1 s in total (0.5 + 0.3 + 0.5 + 0.3 + 0.5) and clears the lock only at the end.
    /// </summary>
    IEnumerator Fish_Ani()
    {
        yield return new WaitForSeconds(0.5f);
        m_Fish_1.SetTrigger("_Hide");
        yield return new WaitForSeconds(0.3f);
        m_Fish_2.gameObject.SetActive(true);
        m_Fish_2.SetTrigger("_Show");
        yield return new WaitForSeconds(0.5f);
        m_Fish_2.SetTrigger("_Hide");
        yield return new WaitForSeconds(0.3f);
        m_Fish_3.gameObject.SetActive(true);
        m_Fish_3.SetTrigger("_Show");
        yield return new WaitForSeconds(0.5f);
        m_Water.SetActive(true);
        m_SuccessFunc(3);
        Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Hides the third fish, gives the item through UI_GetItem and sets m_IsGetItem, so later
    /// switch-ons skip the pot animation.
    /// </summary>
    public void Get_Item()
    {
        m_Fish_3.gameObject.SetActive(false);
        UI_GetItem.GetInstance().Set_Get_Item("c6_s2_item_fish1_3");
        m_IsGetItem = true;
    }
    IEnumerator FireLoop_On()
    {
        m_Fire.gameObject.SetActive(true);
        // Alpha rises from 0 to 1 along m_AnimationCurve over 1.66 s, starting after the first
        // frame's yield.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_Fire.color
                = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        m_Fire.color = new Color(1, 1, 1, 1);
        Common.Shared.m_isPopupAni = false;
        // The pot plays only when one was placed, the fish is not yet taken and the lit pot is not
        // already showing. For example, a switch-on after Get_Item only lights the flame.
        if(m_IsGetItem == false && m_Pot.activeSelf == true && m_PotOn.gameObject.activeSelf==false)
        {
            Common.Shared.m_isPopupAni = true;
            m_PotOn.gameObject.SetActive(true);
            m_PotOn.SetTrigger("_Show");
            // The lock is set again here; Pot_Show keeps it set while Fish_Ani runs.
            Invoke("Pot_Show", 0.5f);
        }
    }
    IEnumerator FireLoop_Off()
    {
        // Alpha falls from 1 to 0 along m_AnimationCurve2 over 1 s; the flame object is then
        // deactivated, which lets Use_Item place the pot again.
        while (m_ErrorTimer2 <= m_ErrorTime2)
        {
            yield return null;
            m_Fire.color
                = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve2.Evaluate(m_ErrorTimer2 / m_ErrorTime2));
            m_ErrorTimer2 += Time.deltaTime;
        }
        m_ErrorTime2 = 1.0f;
        m_ErrorTimer2 = 0.0f;
        m_Fire.color = new Color(1, 1, 1, 0);
        m_Fire.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
        // If the lit pot is showing, its hide trigger plays and Pot_Hide deactivates it half a
        // second later, keeping the lock until then.
        if(m_PotOn.gameObject.activeSelf==true)
        {
            Common.Shared.m_isPopupAni = true;
            m_PotOn.SetTrigger("_Hide");
            Invoke("Pot_Hide", 0.5f);
        }
    }
}
