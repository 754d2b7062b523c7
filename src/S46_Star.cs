/*
 * A hidden star that advances the S46_DieFloor sequence when found and plays a numbered star
 * animation. IsCanFind refuses while the shared m_isPopupAni flag is set. Otherwise it calls
 * OpenDoor, then sets the flag and fires the trigger. AniEnd clears the flag again.
 */
using COMMON;
using UnityEngine;

public class S46_Star : Obj_ExistHidedItem
{
    [SerializeField]
    int m_Index = 0;

    Animator m_Animator = null;

    [SerializeField]
    private S46_DieFloor m_S46_DieFloor = null;

    // Use this for initialization
    void Start ()
    {
        m_Animator = GetComponent<Animator>();
    }
    
    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni == true)
            return false;

        // 재생
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_snd_e01);

        m_S46_DieFloor.OpenDoor();

        // The flag is checked again after OpenDoor, so if that call left it set, the star
        // animation is skipped and false is returned.
        if (Common.Shared.m_isPopupAni == true)
            return false;

        Common.Shared.m_isPopupAni = true;
        // The trigger name is built from m_Index, e.g. index 2 fires _Star_2.
        m_Animator.SetTrigger("_Star_" + m_Index);

        return true;
    }

    public void Play_StartSound()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_snd_s3_01);
    }
    
    /// <summary>
    /// IsCanFind keeps returning false until this method clears the flag.
    /// </summary>
    public void AniEnd()
    {
        Common.Shared.m_isPopupAni = false;
    }
    
    
    public void Push_Button()
    {
    }

    public void Release_Button()
    {
    }

    //--------------------------------------------------------------
    // 오른클릭, 터치 시작
    //--------------------------------------------------------------
    public override void Find()
    {
        if (IsCanFind() == true)
        {
        }
    }

    //--------------------------------------------------------------
    // 터치 시작 - Down
    //--------------------------------------------------------------
    public override void FindPress()
    {
        Push_Button();
    }

    //--------------------------------------------------------------
    // Update
    //--------------------------------------------------------------
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Release_Button();
        }
    }

}
