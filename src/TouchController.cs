/*
 * Turns mouse or touch input into taps. A press records the start point and raycasts for
 * FindPress. A release within 0.05 UI-camera world units of the press raycasts for Find and plays
 * either the touch effect or the armed use-item effect at the tap. Taps are ignored while
 * IsNoTouch is set or AndroidButton_Manager has open states. IsNoTouch also switches the follow
 * camera, whereas IsNoTouch_NoProCamera changes only the flag.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
	private static TouchController instance = null;

	public Camera m_UICamera;
	public Transform m_Touch;

	public Animator m_Touch_UseItem;
	private SpriteRenderer m_Touch_UseItemSprite;

	private Spine.Unity.SkeletonAnimation m_Spine_Touch;

	public InGame_CameraController m_InGame_CameraController;

	Vector3 m_TouchBegan = Vector3.zero;
	bool m_isNoTouch;
	public bool m_isTouching;
	/// <summary>
	/// Set_Touch_UseItemSprite arms this flag and the next tap clears it.
	/// </summary>
	public bool m_isUseItemTouch;

	void OnDestroy()
	{
		m_UICamera = null;
		m_Touch = null;
		m_Touch_UseItem = null;
		m_Touch_UseItemSprite = null;
		m_Spine_Touch = null;
	}

	public static TouchController GetInstance()
	{
		if (!instance)
		{
			instance = FindObjectOfType(typeof(TouchController)) as TouchController;

			if (!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}

	void Awake()
	{
		m_Spine_Touch = m_Touch.GetComponent<Spine.Unity.SkeletonAnimation>();
		m_Touch_UseItemSprite = m_Touch_UseItem.GetComponent<SpriteRenderer>();
	}

	public bool IsNoTouch
	{
		set
		{
			m_isNoTouch = value;
			// Clearing the flag calls Set_ProCameraOn, which keeps the camera off while popup
			// states remain open.
			if (m_isNoTouch)
            {
				m_InGame_CameraController.Set_ProCameraOff();
            }
			else
            {
				m_InGame_CameraController.Set_ProCameraOn();
			}
		}
		get
		{
			return m_isNoTouch;
		}
	}

	public bool IsNoTouch_NoProCamera
    {
		set
		{
			m_isNoTouch = value;
		}
		get
		{
			return m_isNoTouch;
		}
    }

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (COMMON.Common.Shared.m_isPopupAni)
			{
				// Marks that a press happened during a popup animation; every release clears this
				// flag again.
				COMMON.Common.Shared.m_isPopupAni_TouchCheck = true;
			}

			m_TouchBegan = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
			m_Touch.GetComponent<TouchHand>().CastRayDown();
		}

		if (Input.GetMouseButtonUp(0))
		{
			COMMON.Common.Shared.m_isPopupAni_TouchCheck = false;

            // The press handling above still runs in these cases; only the tap on release is
            // dropped.
            if (AndroidButton_Manager.GetInstance().Get_StateCount() > 0 || m_isNoTouch)
            {
				return;
            }

			Vector3 touchEnd = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
            // Only a release within 0.05 world units of the press counts as a tap, so drags do
            // nothing.
            if (Vector3.Distance(m_TouchBegan, touchEnd) <= 0.05f)
            {
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                m_Touch.GetComponent<TouchHand>().CastRay();
                if ( m_isUseItemTouch )
                {
                    // A scale below 0.5 means the popup path of Set_Touch_UseItemSprite left the
                    // effect shrunk to 0.2 on the UI layer, so full size and the Default layer are
                    // restored.
                    if(m_Touch_UseItem.transform.localScale.x < 0.5f )
                    {
                        m_Touch_UseItem.transform.localScale = new Vector3(1f, 1f, 1f);
                        m_Touch_UseItem.gameObject.layer = LayerMask.NameToLayer("Default");
                    }
                    m_Touch_UseItem.gameObject.SetActive(true);
                    m_Touch_UseItem.transform.position = new Vector3(worldPos.x, worldPos.y, 0f);
                    m_Touch_UseItem.SetTrigger("Show");
                }
                else
                {
                    m_Touch.transform.position = new Vector3(worldPos.x, worldPos.y, 0f);
                    // Switching the name away and back makes the touch animation restart even if
                    // it is already playing.
                    m_Spine_Touch.AnimationName = "<None>";
                    m_Spine_Touch.AnimationName = "touch";
                }
                m_isTouching = true;
                m_isUseItemTouch = false;
            }
        }
	}

    public void Set_Touch_UseItemSprite(string _itemName, bool _popup = false)
    {
        if (_itemName == null)
        {
            return;
        }

        m_Touch_UseItemSprite.sprite = InGame_DataList.GetInstance().Get_InvenItem(_itemName);
        m_isUseItemTouch = true;

        if (_popup)
        {
            // In popup mode the effect shows at once at the pointer, small and on the UI layer,
            // and the next tap is not armed.
            Vector3 touchEnd = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
            m_Touch_UseItem.gameObject.SetActive(true);
            m_Touch_UseItem.transform.position = new Vector3(touchEnd.x, touchEnd.y, 0f);
            m_Touch_UseItem.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
            m_Touch_UseItem.gameObject.layer = LayerMask.NameToLayer("UI");
            m_Touch_UseItem.SetTrigger("Show");
            m_isUseItemTouch = false;
        }
    }

	public void Set_TouchEnd()
	{
		m_isTouching = false;
	}

    float getAngle(float x1, float y1, float x2, float y2)
    {
        float dWidth = x2 - x1;
        float dHeight = y2 - y1;

        float rAngle = Mathf.Atan2(dWidth, dHeight);
        float dAngle = rAngle * 180 / Mathf.PI;
        return dAngle;
    }
}
