/*
 * Controls the in-game ProCamera2D camera: it turns camera following on or off, restores a room's
 * start orthographic size once, and runs a damage shake. The shake is a coroutine that ticks about
 * every 0.01 seconds. It offsets either this camera or the CameraTarget object, depending on
 * whether AndroidButton_Manager has open states, and offsets the UI camera by a smaller amount.
 * When the decaying power reaches zero, the start positions are restored.
 */
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections.Generic;

public class InGame_CameraController : MonoBehaviour {
	private static InGame_CameraController instance = null;

	ProCamera2D m_ProCamera2D;
	Transform m_CameraTarget;
	[SerializeField] Camera m_UICamera;

	List<float> m_StartCameraSizeList = new List<float>();

	bool m_isDamageShake;
	float m_ShakePower = 1f;
	float m_ShakePowerAdd = 0.03f;
	Vector3 m_DamageStartPos;
	Vector3 m_DamageUIStartPos;

	void OnDestroy()
	{
		m_ProCamera2D = null;
	}

	public static InGame_CameraController GetInstance()
	{
		if (!instance) 
		{
			instance = FindObjectOfType(typeof(InGame_CameraController)) as InGame_CameraController;

			if (!instance) 
			{
				Debug.LogError ("Singleton Error");
			}
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
		m_ProCamera2D = GetComponent<ProCamera2D> ();
		m_ProCamera2D.transform.position = new Vector3 (0f, 0.4f, -10f);
	}

	void Start()
	{
		// Index 0 (room 1) holds -1, so room 1 is never resized; indices 1 to 3 (rooms 2 to 4)
		// hold the size the camera started with.
		m_StartCameraSizeList.Add (-1f);
		for (int i = 1; i < 4; i++) {
			m_StartCameraSizeList.Add (GetComponent<Camera> ().orthographicSize);
		}

	}

	public void Set_ProCameraOff()
	{
		m_ProCamera2D.enabled = false;
	}

	public void Set_ProCameraOn()
	{
		// Following stays off while any AndroidButton_Manager state is open.
		if (AndroidButton_Manager.GetInstance ().Get_StateCount () == 0) {
			m_ProCamera2D.enabled = true;
		}
	}

	public void Set_CameraSize()
	{
		int CurRoomNum = ChangeRoom.Shared.Get_RoomNum ();

		// Room numbers map to index room-1 and must be 1 to 4. After one restore the entry becomes
		// -1, so each room's size is restored at most once.
		if (m_StartCameraSizeList [CurRoomNum - 1] > 0f) {
			GetComponent<Camera> ().orthographicSize = m_StartCameraSizeList [CurRoomNum - 1];
			m_StartCameraSizeList [CurRoomNum - 1] = -1f;
		}
	}

	public void Set_DamageShake( bool _isBig )
	{
		if (m_CameraTarget == null) 
		{
			m_CameraTarget = GameObject.Find ("CameraTarget").transform;
		}

		// While popup states are open, the camera transform itself is moved. Otherwise the
		// CameraTarget object is moved.
		// A running shake keeps the positions it started from.
		if (!m_isDamageShake) {
			if (AndroidButton_Manager.GetInstance ().Get_StateCount () > 0) {
				m_DamageStartPos = this.transform.position;
			} else {
				m_DamageStartPos = m_CameraTarget.position;
			}

			m_DamageUIStartPos = m_UICamera.transform.position;
		}

		if ( !_isBig ) {
			m_ShakePowerAdd = 0.02f;
		} else {
			m_ShakePowerAdd = 0.04f;
		}

		// A call during a running shake only resets the power to 1 and updates the strength; the
		// shake continues from its original start positions.
		if ( !m_isDamageShake ) {
			m_isDamageShake = true;
			m_ShakePower = 1f;
			StartCoroutine ("ShakeLoop");
		} else {
			m_ShakePower = 1f;
		}
	}

	IEnumerator ShakeLoop()
	{
		while (true) {
			yield return new WaitForSeconds (0.01f);
			DamageShakeLoop ();
		}
	}

	void DamageShakeLoop() 
	{
		if ( m_isDamageShake ) {
			if (m_ShakePower > 0) {
				// Power 1 falls by 1.3 per second of frame time, so a shake lasts about 0.77
				// seconds.
				m_ShakePower -= 1.3f * Time.deltaTime;
			} else {
				m_isDamageShake = false;
				m_ShakePower = 0;
				if (AndroidButton_Manager.GetInstance ().Get_StateCount () > 0) {
					this.transform.position = m_DamageStartPos;
				} else {
					m_CameraTarget.position = m_DamageStartPos;
				}

				m_UICamera.transform.position = m_DamageUIStartPos;
				StopCoroutine ("ShakeLoop");
				return;
			}

			// The offset lies in a circle of radius power times strength. For a big shake at full
			// power that is 0.04 for the UI camera and seven times that, 0.28, for the world.
			Vector2 ShakePos = Random.insideUnitCircle * m_ShakePower * m_ShakePowerAdd;

			if (AndroidButton_Manager.GetInstance ().Get_StateCount () > 0) {
				this.transform.position = new Vector3 (m_DamageStartPos.x + (ShakePos.x * 7f), m_DamageStartPos.y + (ShakePos.y * 7f), m_DamageStartPos.z);
			} else {
				m_CameraTarget.position = new Vector3 (m_DamageStartPos.x + (ShakePos.x * 7f), m_DamageStartPos.y + (ShakePos.y * 7f), m_DamageStartPos.z);
			}
			m_UICamera.transform.position = new Vector3 (m_DamageUIStartPos.x + ShakePos.x, m_DamageUIStartPos.y + ShakePos.y, m_DamageUIStartPos.z);
		}
	}
}
