/*
 * Moves the camera between rooms laid side by side, 35 units apart on x. A Set_ method blocks
 * camera touch input, records the target room, fires the "ChangeRoom" animator trigger and turns
 * off the numeric camera boundaries. MoveRoom then places the camera target. MoveRoomEnd restores
 * the boundaries, recalculates the screen size and unblocks touch.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Events;

public class ChangeRoom : MonoBehaviour
{
    [SerializeField]
    ProCamera2DNumericBoundaries m_ProCamera2DNumericBoundaries;

    /// <summary>
    /// Set in Awake, so Shared returns the most recently awakened instance and is null before any
    /// Awake.
    /// </summary>
    private static ChangeRoom m_Instance = null;

    public static ChangeRoom Shared {
        get {
            return m_Instance;
        }
    }

    private Animator m_Animator;
    /// <summary>
    /// Rooms are counted from 1; MoveRoom maps room n to x = 35 * (n - 1).
    /// </summary>
    private int m_MoveRoomNum = 1;

    private void Awake() {
        m_Instance = this;
        m_Animator = GetComponent<Animator>();
    }

    public void Set_MoveNextRoom(int _roomNum , bool _isNoSound = false) {
        TouchController.GetInstance ().IsNoTouch_NoProCamera = true;
        m_MoveRoomNum = _roomNum;
        m_Animator.SetTrigger ("ChangeRoom");
        m_ProCamera2DNumericBoundaries.UseNumericBoundaries = false;
    }

    public void Set_PrevMoveRoom() {
        TouchController.GetInstance ().IsNoTouch_NoProCamera = true;
        m_MoveRoomNum--;
        m_Animator.SetTrigger ("ChangeRoom");
        m_ProCamera2DNumericBoundaries.UseNumericBoundaries = false;
    }

    public void MoveRoom() {
        // For example, room 1 puts the target at x = 0 and room 3 puts it at x = 70.
        GameObject.Find ("CameraTarget").transform.localPosition = new Vector3(35 * (m_MoveRoomNum - 1), 0.4f, 0f);
        Camera.main.SendMessage ("Set_CameraSize");
    }

    public void MoveRoomEnd() {
        m_ProCamera2DNumericBoundaries.UseNumericBoundaries = true;
        ProCamera2D.Instance.CalculateScreenSize ();
        TouchController.GetInstance ().IsNoTouch_NoProCamera = false;
    }

    public int Get_RoomNum() {
        return m_MoveRoomNum;
    }
}
