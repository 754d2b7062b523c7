/*
 * Four touch puzzles shown as popups, each a UI_Popup_Base subclass driven by button callbacks: a
 * four-wheel digit lock, a key-opened box, a screw, cover and handle mechanism, and a plate that
 * must be turned to a sequence of angles. They share the static flag
 * COMMON.Common.Shared.m_isPopupAni. It is set while a sound-and-animation step runs, and most
 * handlers return at once while it is set, so taps cannot overlap an animation. Progress is
 * reported through m_SuccessFunc with an integer step code, and the finishing steps also call
 * AndroidButton_Manager.PopState. Delayed steps are started by method name through Invoke and
 * StartCoroutine, so renaming SuccessEnd, MoveLoop or ErrorLoop breaks them without a compile
 * error.
 */
using System.Collections.Generic;
using PLAYER_INFO;
using UnityEngine;
// -------------------------------------------------------------------------------------------
// S13에서 사용되는 팝업 모아둠
// 팝업 종류
// 팝업4 : 스크린 흔들림 해결 이벤트
// 팝업5 : 열쇠 상자 해제 이벤트
// 팝업6 : 기관실 내구도 감소 기구 이벤트
// 팝업7 : 요리사 연회 스크린 방해 기구 해결 이벤트
// -------------------------------------------------------------------------------------------

// 팝업4 : 스크린 흔들림 해결 이벤트
public class S13_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_ScreenClose;
    [SerializeField]
    private GameObject m_ScreenOpen;

    /// <summary>
    /// Target digit per wheel, filled in Start as 5, 4, 2, 3. SolutionCheck compares it position by
    /// position with m_NumListIndex, so both lists need the same length and order.
    /// </summary>
    private List<int> m_Solution = new List<int>();

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    /// <summary>
    /// Current digit shown on each wheel, starting at 0. It doubles as the index into
    /// m_NumSpriteList, so that list needs at least ten sprites ordered 0 to 9.
    /// </summary>
    private List<int> m_NumListIndex = new List<int>();

    private void Start()
    {
        m_Solution.Add(5);
        m_Solution.Add(4);
        m_Solution.Add(2);
        m_Solution.Add(3);

        m_NumListIndex.Add(0);
        m_NumListIndex.Add(0);
        m_NumListIndex.Add(0);
        m_NumListIndex.Add(0);
    }

    /// <summary>
    /// Advances one wheel by one digit, wrapping 9 back to 0, redraws it and re-checks the whole
    /// code after every tap, because there is no separate confirm button. Example: from all zeros,
    /// five taps on wheel 0, four on wheel 1, two on wheel 2 and three on wheel 3 open the screen.
    /// </summary>
    private void Set_Num(int _index)
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e08);

        m_NumListIndex[_index]++;

        if (m_NumListIndex[_index] >= 10)
            m_NumListIndex[_index] = 0;

        m_NumList[_index].sprite2D = m_NumSpriteList[m_NumListIndex[_index]];

        SolutionCheck();
    }

    /// <summary>
    /// The four pad buttons map to zero-based wheel indexes 0 to 3 for Set_Num.
    /// </summary>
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

    private void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = true;

        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_NumListIndex[i])
            {
                isSuccess = false;
                break;
            }
        }

        if (isSuccess)
        {
            // The shared flag blocks input until SuccessEnd clears it, and m_IsSuccess keeps this
            // popup locked after that.
            COMMON.Common.Shared.m_isPopupAni = true;
            m_IsSuccess = true;
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_s2_01);
            m_ScreenClose.SetActive(false);
            m_ScreenOpen.SetActive(true);
            // SuccessEnd runs one second later, so the opened screen is visible before the step is
            // reported.
            Invoke("SuccessEnd", 1.0f);
        }
    }

    /// <summary>
    /// Clears the shared flag before reporting step 0 and popping the back-button state, so other
    /// popups accept input again.
    /// </summary>
    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S12_snd_e43_02);
        COMMON.Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }



}

// 팝업5 : 열쇠 상자 해제 이벤트
public class S13_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lock;
    [SerializeField]
    private GameObject m_UnLock;

    // 열쇠 아이템 사용
    public void Use_Key()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        // Only the item currently selected in the inventory counts. With any other item selected,
        // the tap does nothing and the box stays locked.
        if (Inventory.Shared.IsUsingItem("c1_s13_item_key_G"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_e15);
            m_Lock.SetActive(false);
            m_UnLock.SetActive(true);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            // Get_UsingItemName is read on the line above, before RemoveUsingItem runs, while the
            // key is still the selected item.
            Inventory.Shared.RemoveUsingItem();
            // The shared flag is the only input lock in this popup and stays set until SuccessEnd
            // runs a second later.
            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_snd_s3_01);
        COMMON.Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(0);
        AndroidButton_Manager.GetInstance().PopState();
    }
}

// 팝업6 : 기관실 내구도 감소 기구 이벤트
public class S13_Popup_6 : UI_Popup_Base
{
    /// <summary>
    /// Stage objects: Use_Driver hides m_Screw and enables m_CoverCollider, Open_Cover hides the
    /// cover and shows m_HandleObj, and Use_Handle disables m_HandleObj's collider and shows
    /// m_HandleOn.
    /// </summary>
    [SerializeField]
    private GameObject m_Screw;
    [SerializeField]
    private Collider2D m_CoverCollider;
    [SerializeField]
    private Collider2D m_HandleObj;
    [SerializeField]
    private GameObject m_HandleOn;
    [SerializeField]
    private GameObject m_HandleOff;

    /// <summary>
    /// Reports step 0 and enables m_CoverCollider. The driver itself is not removed from the
    /// inventory.
    /// </summary>
    public void Use_Driver()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c1_s13_item_driver"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S2_snd_s2_01);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_Screw.SetActive(false);
            m_CoverCollider.enabled = true;
            m_SuccessFunc(0);
        }
    }

    /// <summary>
    /// Needs no item. It hides the cover's object, shows the handle object and reports step 1.
    /// </summary>
    public void Open_Cover()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S5_snd_s5_02);
        m_CoverCollider.gameObject.SetActive(false);
        m_HandleObj.gameObject.SetActive(true);
        m_SuccessFunc(1);
    }

    /// <summary>
    /// Once the handle item is used, the handle's collider is turned off and the lever appears in
    /// the on position, with step 2 reported. The handle item is not removed from the inventory.
    /// </summary>
    public void Use_Handle()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c1_s12_item_handle"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            m_HandleObj.enabled = false;
            m_HandleOn.SetActive(true);
            m_SuccessFunc(2);
        }
    }

    /// <summary>
    /// Lever toggles without inventory checks. On reports step 4 and off reports step 3, and both
    /// methods set both objects so exactly one lever position is visible.
    /// </summary>
    public void Set_HandleOn()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s2_01);
        m_HandleOn.SetActive(true);
        m_HandleOff.SetActive(false);
        m_SuccessFunc(4);
    }

    public void Set_HandleOff()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s2_01);
        m_HandleOn.SetActive(false);
        m_HandleOff.SetActive(true);
        m_SuccessFunc(3);
    }
}

// 팝업7 : 요리사 연회 스크린 방해 기구 해결 이벤트
public class S13_Popup_7 : UI_Popup_Base
{
    /// <summary>
    /// m_PlateObj is hidden and m_ButtonObj shown when the plate item is used in Use_Plate.
    /// </summary>
    [SerializeField]
    private GameObject m_PlateObj;
    [SerializeField]
    private GameObject m_ButtonObj;

    // 접시의 transform
    [SerializeField]
    private Transform m_PlateTF;

    // 해결 순서번호
    private int m_SolutionIndex;
    // 접시의 각도를 판단할 인덱스
    private int m_PlateAngleIndex;

    /// <summary>
    /// Error marker that SolutionCheck moves onto the green light of the failed step and ErrorLoop
    /// fades out.
    /// </summary>
    [SerializeField]
    private UI2DSprite m_Red;

    // 접시의 초기 회전 값
    private Vector3 m_StartEulerAngles;
    // 접시의 현재 회전 값
    private Vector3 m_curEulerAngles;
    // 접시의 회전 이후의 값
    private Vector3 m_nextEulerAngles;

    /// <summary>
    /// Shapes the error fade. Its value at m_ErrorTimer / m_ErrorTime (0 to 1 over 1.66 s) decides
    /// how far the red marker's alpha has moved from 1 to 0.
    /// </summary>
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer;
    private float m_ErrorTime = 1.66f;

    // 숫자 이미지 리스트
    [SerializeField]
    private List<UI2DSprite> m_CountNumList = new List<UI2DSprite>();
    // 숫자 이미지
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    /// <summary>
    /// Remaining arrow presses, shown as two digits. Every arrow press spends one, and dropping
    /// below 0 resets the puzzle to 16 with the plate back at its start angle.
    /// </summary>
    private int m_NumCount = 16;

    // 해결 하면 생성될 초록 불빛 오브젝트
    [SerializeField]
    private List<GameObject> m_Green = new List<GameObject>();

    // 접시의 회전 값이 변하는 부분
    public void Use_Plate()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        if (Inventory.Shared.IsUsingItem("c1_s13_item_plate"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S6_snd_e14);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_PlateObj.SetActive(false);
            m_ButtonObj.SetActive(true);
            // The start angle is captured here, so every later reset rotates the plate back to
            // where it was when it was placed.
            m_StartEulerAngles = m_PlateTF.localEulerAngles;
            m_curEulerAngles = m_PlateTF.localEulerAngles;
            m_SuccessFunc(0);
        }
    }

    // 왼쪽 화살표 버튼
    public void Use_Left_Arrow()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        // Example: with 0 presses left this goes to -1. Set_CountNum then resets everything to 16
        // and starts the return rotation, and the check below skips this press's own rotation.
        m_NumCount--;
        Set_CountNum();

        if (m_NumCount == 16)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s8_01);
        m_curEulerAngles = m_PlateTF.localEulerAngles;
        // Each left press subtracts 30 degrees on z and advances m_PlateAngleIndex, wrapping 11 to
        // 0. Twelve presses complete a full turn, matching the twelve index values.
        m_nextEulerAngles = m_curEulerAngles - new Vector3(0f, 0f, 30f);
        COMMON.Common.Shared.m_isPopupAni = true;

        if (m_PlateAngleIndex == 11)
            m_PlateAngleIndex = 0;
        else
            m_PlateAngleIndex++;

        // Stopping by name before starting keeps two MoveLoop coroutines from writing the rotation
        // at once. The flag set above stays on until MoveLoop finishes.
        StopCoroutine("MoveLoop");
        StartCoroutine("MoveLoop");
    }

    // 오른쪽 화살표 버튼
    public void Use_Right_Arrow()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        m_NumCount--;
        Set_CountNum();

        if (m_NumCount == 16)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s8_01);
        m_curEulerAngles = m_PlateTF.localEulerAngles;
        // Mirror of the left arrow: +30 degrees, with the index stepping down and wrapping 0 to
        // 11. So one right press from the start gives index 11, the same position as eleven left
        // presses.
        m_nextEulerAngles = m_curEulerAngles + new Vector3(0f, 0f, 30f);
        COMMON.Common.Shared.m_isPopupAni = true;

        if (m_PlateAngleIndex == 0)
            m_PlateAngleIndex = 11;
        else
            m_PlateAngleIndex--;

        StopCoroutine("MoveLoop");
        StartCoroutine("MoveLoop");
    }

    // 카운트 변경
    private void Set_CountNum()
    {
        // Draws the count as a tens digit and a ones digit. The tens digit is sprite 1 and is
        // hidden below 10. Example: 13 shows 1 and 3, while 7 hides the tens digit and shows 7.
        if (m_NumCount >= 0)
        {
            if (m_NumCount >= 10)
            {
                m_CountNumList[0].sprite2D = m_NumSpriteList[1];
                m_CountNumList[0].gameObject.SetActive(true);
            }
            else
                m_CountNumList[0].gameObject.SetActive(false);

            m_CountNumList[1].sprite2D = m_NumSpriteList[m_NumCount % 10];
        }
        else
        {
            // Out of presses: restart at 16, clear progress and lights, and rotate back to the
            // start angle. The flag stays set until MoveLoop ends.
            m_NumCount = 16;

            if (m_NumCount >= 10)
            {
                m_CountNumList[0].sprite2D = m_NumSpriteList[1];
                m_CountNumList[0].gameObject.SetActive(true);
            }
            else
                m_CountNumList[0].gameObject.SetActive(false);

            m_CountNumList[1].sprite2D = m_NumSpriteList[m_NumCount % 10];
            m_curEulerAngles = m_PlateTF.localEulerAngles;
            m_nextEulerAngles = m_StartEulerAngles;
            m_SolutionIndex = 0;
            m_PlateAngleIndex = 0;
            m_Red.gameObject.SetActive(false);

            for (int i = 0; i < m_Green.Count; i++)
            {
                m_Green[i].SetActive(false);
            }

            COMMON.Common.Shared.m_isPopupAni = true;
            StopCoroutine("MoveLoop");
            StartCoroutine("MoveLoop");
        }
    }

    // 접시 회전 코루틴
    private System.Collections.IEnumerator MoveLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s44_01);

        // Lerps from m_curEulerAngles to m_nextEulerAngles over about 0.5 s, since the timer grows
        // by 2 per second, starting the frame after it begins. It then snaps to the exact target,
        // because the last lerp step stops short of 1.
        float moveTimer = 0;

        while (true)
        {
            yield return null;

            m_PlateTF.localEulerAngles = Vector3.Lerp(m_curEulerAngles, m_nextEulerAngles, moveTimer);
            moveTimer += 2.0f * Time.deltaTime;

            if (moveTimer >= 1.0f)
                break;
        }

        // Clearing the flag here re-enables the arrows and the check after every rotation, reset
        // or error return.
        m_PlateTF.localEulerAngles = m_nextEulerAngles;
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    // 접시의 각도를 확인하는 함수
    public void SolutionCheck()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni) 
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_s8_01);
        // Four required positions, in order: index 9, then 2, then 4, then 10. Example: index 9 is
        // three right presses (0 to 11 to 10 to 9) or nine left presses from the start angle.
        if ((m_SolutionIndex == 0 && m_PlateAngleIndex == 9) || // 해결 방법 1번
            (m_SolutionIndex == 1 && m_PlateAngleIndex == 2) || // 해결 방법 2번
            (m_SolutionIndex == 2 && m_PlateAngleIndex == 4) || // 해결 방법 3번
            (m_SolutionIndex == 3 && m_PlateAngleIndex == 10))  // 해결 방법 4번
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_e13);
            m_Green[m_SolutionIndex].SetActive(true);
            m_SolutionIndex++;
        }
        else
        {
            // On a wrong position the red marker sits on the light for the step that failed. The
            // flag then blocks input, and ErrorLoop later resets the whole puzzle.
            m_Red.transform.localPosition = m_Green[m_SolutionIndex].transform.localPosition;
            m_Red.gameObject.SetActive(true);
            COMMON.Common.Shared.m_isPopupAni = true;
            StartCoroutine("ErrorLoop");
            return;
        }

        // Success is judged by the lights, not by m_SolutionIndex: every entry in m_Green has to
        // be active.
        bool isSuccess = true;

        // 해결 횟수가 4회면 성공
        for (int i = 0; i < m_Green.Count; i++)
        {
            if (!m_Green[i].activeSelf)
            {
                isSuccess = false;
                break;
            }
        }

        if (isSuccess)
        {
            // m_IsSuccess stops further checks. SuccessEnd reports step 1 after one second,
            // because step 0 was already used when the plate was placed.
            m_IsSuccess = true;
            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("SuccessEnd", 1.0f);
        }
    }

    private void SuccessEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S12_snd_e43_02);
        COMMON.Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(1);
        AndroidButton_Manager.GetInstance().PopState();
    }

    // 에러 발생시 실행하는 코루틴
    private System.Collections.IEnumerator ErrorLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S13_snd_e14);

        // Fades the red marker over m_ErrorTime seconds. The loop continues while the timer is at
        // most 1.66, so it ends on the first frame past that.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_Red.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0.0f;
        m_Red.gameObject.SetActive(false);

        for (int i = 0; i < m_Green.Count; i++)
        {
            m_Green[i].SetActive(false);
        }

        // Reset after the fade: lights off, count back to 16 with its digits redrawn, indices
        // zeroed and the plate rotated back to its start angle. MoveLoop then clears the flag that
        // SolutionCheck set.
        m_curEulerAngles = m_PlateTF.localEulerAngles;
        m_nextEulerAngles = m_StartEulerAngles;
        m_NumCount = 16;
        Set_CountNum();
        m_SolutionIndex = 0;
        m_PlateAngleIndex = 0;
        StopCoroutine("MoveLoop");
        StartCoroutine("MoveLoop");
    }
}
