/*
 * Handles a colour-mixing popup that is unlocked by an item. Set_Item consumes the matching held
 * item, shows m_Parts, enables each collider in m_ButtonList and reports index 0. Each of the R, G
 * and B switches toggles its own object and then calls Set_ColorSwtich, which works out the mixed
 * overlays from the three active flags.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class S63_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Parts;

    [SerializeField]
    private GameObject m_R;

    [SerializeField]
    private GameObject m_G;

    [SerializeField]
    private GameObject m_B;

    [SerializeField]
    private GameObject m_Y;

    [SerializeField]
    private GameObject m_RB;

    [SerializeField]
    private GameObject m_GB;

    [SerializeField]
    private GameObject m_RGB;

    /// <summary>
    /// These colliders are enabled only in Set_Item; their state before that comes from the scene
    /// setup.
    /// </summary>
    [SerializeField]
    private List<Collider2D> m_ButtonList = new List<Collider2D>();

    public void Set_Item()
    {
        if (Inventory.Shared.IsUsingItem("c6_s10_item_part"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_s2_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Parts.SetActive(true);
            for (int i = 0; i < m_ButtonList.Count; i++)
            {
                m_ButtonList[i].enabled = true;
            }
            m_SuccessFunc(0);
        }
    }

    public void Set_Switch_R()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        if (m_R.activeSelf)
        {
            m_R.SetActive(false);
        }
        else
        {
            m_R.SetActive(true);
        }
        Set_ColorSwtich();
    }

    public void Set_Switch_G()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        if (m_G.activeSelf)
        {
            m_G.SetActive(false);
        }
        else
        {
            m_G.SetActive(true);
        }
        Set_ColorSwtich();
    }

    public void Set_Switch_B()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
        if (m_B.activeSelf)
        {
            m_B.SetActive(false);
        }
        else
        {
            m_B.SetActive(true);
        }
        Set_ColorSwtich();
    }

    /// <summary>
    /// All four overlays are hidden first, so only the current mix is shown. R with G shows Y, R
    /// with B shows RB, and G with B shows GB. All three together show every overlay, while one
    /// colour alone or none shows no overlay.
    /// </summary>
    private void Set_ColorSwtich()
    {
        m_Y.SetActive(false);
        m_RB.SetActive(false);
        m_GB.SetActive(false);
        m_RGB.SetActive(false);
        // Each branch tests all three flags, including the absent colour, so the all-on case falls
        // through to the last branch and does not match a two-colour branch.
        if (m_R.activeSelf && m_G.activeSelf && !m_B.activeSelf)
        {
            m_Y.SetActive(true);
        }
        else if (m_R.activeSelf && !m_G.activeSelf && m_B.activeSelf)
        {
            m_RB.SetActive(true);
        }
        else if (!m_R.activeSelf && m_G.activeSelf && m_B.activeSelf)
        {
            m_GB.SetActive(true);
        }
        else if (m_R.activeSelf && m_G.activeSelf && m_B.activeSelf)
        {
            m_Y.SetActive(true);
            m_RB.SetActive(true);
            m_GB.SetActive(true);
            m_RGB.SetActive(true);
        }
    }
}
