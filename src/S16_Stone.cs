/*
 * Makes the stone react when found: plays a sound, turns off its own collider, starts its
 * animator, and enables m_NextObj when one is assigned.
 */
using COMMON;
using UnityEngine;

public class S16_Stone : Obj_ExistHidedItem {
    [SerializeField] private Animator m_Animator;
    [SerializeField] private Collider2D m_NextObj;
    protected override bool IsCanFind() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);
        GetComponent<Collider2D>().enabled = false;

        m_Animator.enabled = true;

        if (m_NextObj != null) {
            m_NextObj.enabled = true;
        }

        return true;
    }

    public override void Find() {
        if (IsCanFind()) ;
    }
}
