/*
 * Runs one in-game scene: Awake copies the selected stage into the static CurStage, Start
 * registers the in-game scene state and caches the inventory's first child, and the public methods
 * open popups, switch the ProCamera2D follow camera and change scenes. Stage clear happens in two
 * steps. Set_Spine_StageClear blocks touch and popups and plays the clear effect. ClearDoorOpenEnd
 * runs three seconds later to unblock them, save the clear flag and open the clear popup. The
 * shared m_isPopupAni flag makes menu and exit requests wait while a popup animation runs.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameManager : MonoBehaviour {

	public static int CurStage
	{
		set
		{
			m_CurStage = value;
		}
		get
		{
			return m_CurStage;
		}
	}

	public InGame_CameraController m_InGame_CameraController;

	//인벤토리
	public Inventory m_Inventory;
	GameObject m_InventoryObj;

	//InGame Clear
	public GameObject m_InGameClear;

	// Review 창
	public Popup_Review m_InGameReview;

	[SerializeField] UI_Popup_Base m_Popup_Exit;
	[SerializeField] Popup_Clear m_Popup_Clear;

	private static int m_CurStage = 0;
	private static InGameManager instance;

	void OnDestroy()
	{
		m_InGame_CameraController = null;
		m_Inventory = null;
		m_InventoryObj = null;
	}
		
	/// <summary>
	/// Returns the cached instance and searches the scene only when it is unset; if no
	/// InGameManager exists it logs an error and returns null.
	/// </summary>
	public static InGameManager GetInstance()
	{
		
		if (!instance) 
		{
			instance = FindObjectOfType(typeof(InGameManager)) as InGameManager;

			if (!instance) 
			{
				Debug.LogError ("Singleton Error");
			}
		}
		return instance;
	}

	void Awake()
	{
		CurStage = COMMON.Common.Shared.m_SelectStage;
		UserData.ClearHandler ();
	}
	
	void Start()
	{
		AndroidButton_Manager.GetInstance ().SetSceneState (COMMON.eSceneType.eInGame);
		// Show_Inventory treats this object's activeSelf as meaning the inventory is already open,
		// so Start must run before Show_Inventory.
		m_InventoryObj = this.m_Inventory.transform.GetChild (0).gameObject;
	}

	
	void StageStartEnd(  ) {

	}



#region 팝업처리
	public void Show_Inventory()
	{
		if (!m_InventoryObj.activeSelf) {
			SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_Button);
			m_Inventory.Show_Popup ();
		}
	}
	public void Hide_Inventory()
	{
		m_InGame_CameraController.Set_ProCameraOn ();
	}
	public void Popup_Close()
	{
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_Button);
		AndroidButton_Manager.GetInstance ().PopState ();
	}
	#endregion

	public void Show_MenuButton() 
	{
		RightTop_Menu.GetInstance ().Show_Inven_MenuButton ();
		m_InGame_CameraController.Set_ProCameraOn ();
	}

	public void Show_PopupCloseButton() 
	{
		RightTop_Menu.GetInstance ().Show_Inven_CloseButton ();
		m_InGame_CameraController.Set_ProCameraOff ();
	}

	//스테이지 클리어 연출
	public void Set_Spine_StageClear( bool _isSecret = false ) 
	{
		COMMON.Common.Shared.m_isPopupAni = true;
		TouchController.GetInstance ().IsNoTouch = true;
		m_InGameClear.SetActive (true);
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_InGameClear);

		// ClearDoorOpenEnd is called by name, so renaming that method breaks this call without a
		// compile error.
		Invoke( "ClearDoorOpenEnd", 3f );
	}

	void ClearDoorOpenEnd() 
	{
		COMMON.Common.Shared.m_isPopupAni = false;
		TouchController.GetInstance ().IsNoTouch = false;

		//스테이지 클리어 데이터 저장
		StringBuilder insertText = new StringBuilder ();
		insertText.Append ("Stage_");
		insertText.Append (COMMON.Common.Shared.m_SelectStage.ToString ());
		insertText.Append ("_Clear");

		// Saves a key such as Stage_5_Clear with the value True; Popup_Clear only checks whether
		// such keys are non-null.
		DataManager.Shard.Save_Data (insertText.ToString(), true.ToString ());

		m_Popup_Clear.Show_Popup ();
		m_Popup_Clear.Set_Clear ();

		// On stage 5, with a network connection and no saved Review key, the review popup is shown
		// and the key is saved, so the popup appears only once.
		if( COMMON.Common.Shared.m_SelectStage == 5 && Application.internetReachability != NetworkReachability.NotReachable )
		{
			if( DataManager.Shard.Load_Data ("Review") == null )
			{
				m_InGameReview.Show_Popup ();
				DataManager.Shard.Save_Data ("Review", true.ToString ());
			}
		}
	}

	public void Set_MenuScene()
	{
		// While the clear effect is showing, the popup-animation guard is skipped so the player
		// can still leave; otherwise a running popup animation cancels the request.
		if (m_InGameClear.activeSelf) { //스테이지 클리어 시에는 팝업창 막는거 무시
		} 
		else if (COMMON.Common.Shared.m_isPopupAni) {
			return;
		}

		COMMON.Common.Shared.m_isPopupAni = false;
		SceneManager.LoadScene( "Scene_StageSelect" );
	}

	public void Show_ShopPopup()
	{
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
		Shop_Controller.GetInstance().Show_Popup();
		Shop_Controller.GetInstance().Set_CoinTap();
	}

	public void Sound_Button()
	{
		SoundManager.GetInstance ().Play_Common_SE (COMMON.eSE.eSE_Button);
	}

	public void Show_PopupExit()
	{
		if (COMMON.Common.Shared.m_isPopupAni) {
			return;
		}

		m_Popup_Exit.Show_Popup ();
	}
}
