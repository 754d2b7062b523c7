/*
 * Shows the player's hp count on two labels, one on the menu and one in the shop, and swaps a
 * button image between its pressed and released sprites. Start registers Set_Hp with UserData and
 * then fills both labels once.
 */
using UnityEngine;

public class Menu_Hp : MonoBehaviour
{

	[SerializeField]
	Sprite m_Sprite_Pop;

	[SerializeField]
	Sprite m_Sprite_Push;

	[SerializeField]
	private UI2DSprite m_Image;

	[SerializeField]
	private UILabel m_Text_Count;

	[SerializeField]
	private UILabel m_Shop_Text_Count;

	void Start()
	{
		UserData.RegisterHpCountHandler ( Set_Hp, false );
		Set_Hp();
	}

	public void Set_Hp()
	{
		m_Text_Count.text = UserData.hp.ToString ();
		m_Shop_Text_Count.text = m_Text_Count.text;
	}

	public void Button_Push()
	{
		m_Image.sprite2D = m_Sprite_Push;
	}

	public void Button_Pop()
	{
		m_Image.sprite2D = m_Sprite_Pop;
	}

	public void Button_Sound()
	{
		SoundManager.GetInstance ().Play_Common_SE ( COMMON.eSE.eSE_Button );
	}
}
