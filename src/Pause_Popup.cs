/*
 * Pause popup that toggles music and sound effects, cycles the display language and returns to
 * stage select after a confirm popup. Each toggle flips the SoundManager flag and swaps the
 * matching icon. The labels are fetched by text index from XmlManager at Start and again after
 * every language change. A banner ad is shown while the popup is enabled and hidden when it is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Pause_Popup : UI_Popup_Base
{
	/// <summary>
	/// In both toggle lists, index 0 is the on icon and index 1 is the off icon.
	/// </summary>
	[SerializeField]
	List<Sprite> m_BGM_SpriteList = new List<Sprite>();
	
	[SerializeField]
	List<Sprite> m_SE_SpriteList = new List<Sprite>();
	
	/// <summary>
	/// Indexed by the Language value cast to int, so the list order must follow the enum.
	/// </summary>
	[SerializeField]
	List<Sprite> m_Language_SpriteList = new List<Sprite>();

	[SerializeField]
	private UI2DSprite m_BGM;

	[SerializeField]
	private UI2DSprite m_SE;

	[SerializeField]
	private UI2DSprite m_Language;

	[SerializeField]
	private ShopAskPopupController m_ShopAskPopupController;

	[Header("----- Language Text -----")]
	[SerializeField]
	private UILabel m_Text_Title;

	[SerializeField]
	private UILabel m_Text_BGM;

	[SerializeField]
	private UILabel m_Text_SE;

	[SerializeField]
	private UILabel m_Text_LanguageTitle;

	[SerializeField]
	private UILabel m_Text_MainMenu;


	Language m_language;

	void OnEnable()
	{
		AdsManager.GetInstance().ShowBanner();
	}
	
	void OnDisable()
	{
		AdsManager.GetInstance().HideBanner();
	}

	void Start()
	{
		if(SoundManager.GetInstance().IsBGM())
			m_BGM.sprite2D = m_BGM_SpriteList[0];
		else
			m_BGM.sprite2D = m_BGM_SpriteList[1];

		if(SoundManager.GetInstance().IsEffect())
			m_SE.sprite2D = m_SE_SpriteList[0];
		else
			m_SE.sprite2D = m_SE_SpriteList[1];

		m_Language.sprite2D = m_Language_SpriteList[(int)UserData.language];

		m_Text_Title.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.ePause_Title);
		m_Text_BGM.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eSetting_BGM);
		m_Text_SE.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eSetting_SE);
		m_Text_LanguageTitle.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eSetting_LanguageTitle);
		m_Text_MainMenu.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.ePause_MainMenu);
	}


	/// <summary>
	/// Flips the music flag and shows the icon for the new state: on becomes off with sprite 1, and
	/// off becomes on with sprite 0.
	/// </summary>
	public void Set_BGM()
	{
		if(SoundManager.GetInstance().IsBGM())
		{
			SoundManager.GetInstance().BGM_Active( false );
			m_BGM.sprite2D = m_BGM_SpriteList[1];
		}
		else
		{
			SoundManager.GetInstance().BGM_Active( true );
			m_BGM.sprite2D = m_BGM_SpriteList[0];
		}
	}

	public void Set_SE()
	{
		if(SoundManager.GetInstance().IsEffect())
		{
			SoundManager.GetInstance().Effect_Active( false );
			m_SE.sprite2D = m_SE_SpriteList[1];
		}
		else
		{
			SoundManager.GetInstance().Effect_Active( true );
			m_SE.sprite2D = m_SE_SpriteList[0];
		}
	}

	public void Set_Language()
	{
		// Steps through ten languages in a fixed ring: Korea, English, Spanish, the two Chinese
		// forms, Japanese, Russian, French, German, Italian and back to Korea. Any other value is
		// left as it is.
		if (UserData.language == Language.Korea ) {
			UserData.language = Language.English;
		} else if (UserData.language == Language.English) {
			UserData.language = Language.Spanish;
		} else if(UserData.language == Language.Spanish) {
			UserData.language = Language.Chinese_Simplified;
		} else if( UserData.language == Language.Chinese_Simplified) {
			UserData.language = Language.Chinese_Traditional;
		} else if( UserData.language == Language.Chinese_Traditional) {
			UserData.language = Language.Japanese;
		} else if( UserData.language == Language.Japanese) {
			UserData.language = Language.Russian;
		} else if( UserData.language == Language.Russian) {
			UserData.language = Language.French;
		} else if( UserData.language == Language.French) {
			UserData.language = Language.German;
		} else if( UserData.language == Language.German) {
			UserData.language = Language.Italian;
		} else if( UserData.language == Language.Italian) {
			UserData.language = Language.Korea;
		}

		m_Language.sprite2D = m_Language_SpriteList [(int)UserData.language];

		// The same five labels as in Start are fetched again so they follow the new choice.
		m_Text_Title.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.ePause_Title);
		m_Text_BGM.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eSetting_BGM);
		m_Text_SE.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eSetting_SE);
		m_Text_LanguageTitle.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.eSetting_LanguageTitle);
		m_Text_MainMenu.text = XmlManager.GetInstance ().LoadAskPopupDataByIndex ((int)COMMON.eTextData.ePause_MainMenu);


		m_language = UserData.language;

	}

	public void Set_MainMenu()
	{
		// Loads the stage select scene by name, so that scene must be in the build settings.
		SceneManager.LoadScene("Scene_StageSelect");
	}


	public void Popup_Close()
	{
		// Closing goes through AndroidButton_Manager's state stack rather than deactivating this
		// object here.
		AndroidButton_Manager.GetInstance().PopState();
	}

	public void Set_MainMenuAskPopup()
	{
		// Hands Set_MainMenu to the ask popup as its callback instead of leaving at once.
		m_ShopAskPopupController.Show_MainMenuPopup(Set_MainMenu);
	}
}
