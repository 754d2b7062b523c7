/*
 * Cycles one digit slot of the combination puzzle. A find is ignored while the shared popup flag
 * is set; otherwise it advances m_NumIndex and shows the sprite the puzzle returns for
 * m_SlotIndex.
 */
using COMMON;
using UnityEngine;

public class S19_BasePuzzleButton : Obj_ExistHidedItem {
    [SerializeField] private S19_BasePuzzle m_BasePuzzle;
    [SerializeField] private SpriteRenderer m_NumSprite;
    [SerializeField] private int m_SlotIndex;
    private int m_NumIndex;

    protected override bool IsCanFind() {
        if (Common.Shared.m_isPopupAni) return false;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S2_snd_e15);

        // The index starts at 0 and is raised before use, so the first press shows 1 and the tenth
        // wraps back to 0.
        m_NumIndex++;
        if (m_NumIndex > 9) m_NumIndex = 0;

        m_NumSprite.sprite = m_BasePuzzle.Get_NumSprite(m_SlotIndex, m_NumIndex);

        return true;
    }

    public void Push_Button() {
    }

    public void Release_Button() {
    }

    public override void Find() {
        if (IsCanFind()) ;
    }

    public override void FindPress() {
        Push_Button();
    }


    private void Update() {
        if (Input.GetMouseButtonUp(0)) Release_Button();
    }
}
