/*
 * Tracks stamina that refills one point every 120 seconds up to 100. It shows the count, a gauge
 * and an mm:ss countdown on the menu widgets and on any shop widgets that are set, and animates
 * spending. The next refill time is stored as DateTime ticks under "Stamina_Time", and "0" means
 * no timer is running. Start first catches up points earned while away, Set_Stamina starts a
 * two-minute timer when stamina is below 100 and none is running, and TimeLoop checks the stored
 * time once a second.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class Menu_Stamina : MonoBehaviour
{

	[SerializeField]
	Sprite m_Sprite_Icon_Pop;

	[SerializeField]
	Sprite m_Sprite_Icon_Push;
	
	[SerializeField]
	Sprite m_Sprite_PlusIcon_Pop;
	
	[SerializeField]
	Sprite m_Sprite_PlusIcon_Push;

	[SerializeField]
	private UI2DSprite m_IconImage;

	[SerializeField]
	private UI2DSprite m_PlusIconImage;


	[SerializeField]
	private UILabel m_Text_Count;

	[SerializeField]
	private UILabel m_Text_Time;

	[SerializeField]
	private UI2DSprite m_Gage;

	[SerializeField]
	private UILabel m_Shop_Text_Count;
	
	[SerializeField]
	private UILabel m_Shop_Text_Time;
	
	[SerializeField]
	private UI2DSprite m_Shop_Gage;

	[SerializeField]
	UILabel m_MinusCount;

	/// <summary>
	/// Due time of the next refill in whole seconds: ticks times 1e-7, since one tick is 100 ns.
	/// </summary>
	long m_Time;

	StringBuilder m_Sb = new StringBuilder ();

	void Start()
	{
		UserData.RegisterStaminaCountHandler ( Set_Stamina, true );

		Set_Stamina();

		long time = 0;
		int count = 0;

		string strTime = DataManager.Shard.Load_Data( "Stamina_Time");

		m_Time = (long)( long.Parse( strTime ) * 0.0000001 );

		long nowTime = (long)(System.DateTime.Now.Ticks * 0.0000001);

		// Seconds left until the next point; a negative value means the point is overdue.
		time = m_Time - nowTime;

		if (long.Parse(strTime) > 0)
		{
			// Adds 120 s per step until time is no longer negative, counting one point per step.
			// Example: a due time 250 s ago gives -250, -130, -10 and then 110, so count is 3 and
			// the next point comes in 110 s.
			while( true )
			{
				if(time + 120 <= 0)
				{
					count++;
					time += 120;
				}
				else if((time + 120 > 0) && time < 0)
				{
					count++;
					time += 120;
				}
				else
				{
					break;
				}
			}
		}

		if(count > 0)
		{
			UserData.stamina += count;

			if( UserData.stamina < 100 )
			{
				// Only minutes and seconds are shown, and time here is below 120; for example 75
				// gives "01:15".
				int hours = Mathf.FloorToInt((time % 86400) / 3600);
				int minutes = Mathf.FloorToInt((time % 86400 - hours * 3600) / 60);
				int seconds = Mathf.FloorToInt(time % 60 );
				
				m_Text_Time.text = string.Format ("{0:00}", minutes );
				m_Text_Time.text += string.Format(":{0:00}",  seconds );

				if(m_Shop_Text_Time != null)
					m_Shop_Text_Time.text = m_Text_Time.text;
				
				// Saves the next due time as now plus the seconds still left.
				DataManager.Shard.Save_Data( "Stamina_Time",System.DateTime.Now.AddSeconds( time ).Ticks.ToString ());
			}
			else
			{
				// Stamina caught up offline stops at 100 (more bought stays), and the timer is
				// cleared with "0".
				UserData.stamina = System.Math.Max( UserData.stamina - count, 100 );
				m_Text_Time.text = "MAX";
				
				if(m_Shop_Text_Time != null)
					m_Shop_Text_Time.text = m_Text_Time.text;
				
				DataManager.Shard.Save_Data( "Stamina_Time","0");
			}
		}

		StartCoroutine( "TimeLoop" );
	}

	public void Set_Stamina()
	{
		// Gauge fill is stamina over 100, capped at full: 37 gives 0.37, and bought stamina above
		// 100 shows a full gauge.
		if(UserData.stamina <= 100 )
			m_Gage.fillAmount = 0.01f * UserData.stamina;
		else
			m_Gage.fillAmount = 1.0f;
		
		if(m_Shop_Gage != null)
			m_Shop_Gage.fillAmount = m_Gage.fillAmount;

		m_Sb.Remove( 0, m_Sb.Length );
		m_Sb.Append( UserData.stamina.ToString () );
		m_Sb.Append ( "/100");
		
		m_Text_Count.text = m_Sb.ToString ();

		if(m_Shop_Text_Count != null )
			m_Shop_Text_Count.text = m_Text_Count.text;

		if(UserData.stamina >= 100)
		{
			m_Text_Time.text = "MAX";
			
			if(m_Shop_Text_Time != null)
				m_Shop_Text_Time.text = m_Text_Time.text;
		}

		if(UserData.stamina < 100)
		{
			string strTime = DataManager.Shard.Load_Data("Stamina_Time");
			
			// A "0" timer while stamina is below 100 means a refill has just become needed, so a
			// due time two minutes ahead is saved and the label shows roughly two minutes.
			if( strTime != null && strTime.Equals( "0" ))
			{
				strTime = System.DateTime.Now.AddMinutes(2).Ticks.ToString ();
				
				m_Time = (long)( long.Parse( strTime ) * 0.0000001 );
				
				long nowTime = (long)(System.DateTime.Now.Ticks * 0.0000001);
				
				long time = m_Time - nowTime;
				
				int hours = Mathf.FloorToInt((time % 86400) / 3600);
				int minutes = Mathf.FloorToInt((time % 86400 - hours * 3600) / 60);
				int seconds = Mathf.FloorToInt(time % 60 );

				m_Text_Time.text = string.Format ("{0:00}", minutes );
				m_Text_Time.text += string.Format(":{0:00}",  seconds );

				
				if(m_Shop_Text_Time != null)
					m_Shop_Text_Time.text = m_Text_Time.text;

				DataManager.Shard.Save_Data( "Stamina_Time", strTime );
			}
		}
	}


	IEnumerator TimeLoop()
	{
		while( true )
		{
			string strTime = DataManager.Shard.Load_Data("Stamina_Time");
			
			long time = 0;
			
			// A stored "0" skips all of this and leaves the label as it was last set.
			if( strTime != null && long.Parse( strTime ) > 0)
			{
				m_Time = (long)( long.Parse( strTime ) * 0.0000001 );
				
				long nowTime = (long)(System.DateTime.Now.Ticks * 0.0000001);
				
				time = m_Time - nowTime;
				
				// One point for each 120 s that has passed since the due time, as in Start;
				// several points stop at 100.
				if(time <= 0)
				{
					// Example: stamina 98 and time -300 give count 3 (300 / 120 = 2, plus 1). That
					// is capped to the 2 missing points, so stamina reaches 100 and the timer is
					// cleared. The Max adds at least one point on each overdue check.
					int count = (int)( -time / 120 ) + 1;
					UserData.stamina += System.Math.Max( 1, System.Math.Min( count, 100 - UserData.stamina ) );
					
					if( UserData.stamina >= 100 )
					{
						m_Text_Time.text = "MAX";
						
						if(m_Shop_Text_Time != null)
							m_Shop_Text_Time.text = m_Text_Time.text;
						
						DataManager.Shard.Save_Data( "Stamina_Time","0");
					}
					else
					{
						// The next due time keeps the 120 s rhythm: time -300 and count 3 put it
						// 60 s from now.
						strTime = System.DateTime.Now.AddSeconds( time + count * 120 ).Ticks.ToString ();
						
						m_Time = (long)( long.Parse( strTime ) * 0.0000001 );
						time = m_Time - nowTime;
						
						int hours = Mathf.FloorToInt((time % 86400) / 3600);
						int minutes = Mathf.FloorToInt((time % 86400 - hours * 3600) / 60);
						int seconds = Mathf.FloorToInt(time % 60 );
						
						m_Text_Time.text = string.Format ("{0:00}", minutes );
						m_Text_Time.text += string.Format(":{0:00}",  seconds );
						
						if(m_Shop_Text_Time != null)
							m_Shop_Text_Time.text = m_Text_Time.text;
						
						DataManager.Shard.Save_Data( "Stamina_Time",strTime );
					}
				}
				else
				{
					int hours = Mathf.FloorToInt((time % 86400) / 3600);
					int minutes = Mathf.FloorToInt((time % 86400 - hours * 3600) / 60);
					int seconds = Mathf.FloorToInt(time % 60 );
					
					m_Text_Time.text = string.Format ("{0:00}", minutes );
					m_Text_Time.text += string.Format(":{0:00}",  seconds );
					
					if(m_Shop_Text_Time != null)
						m_Shop_Text_Time.text = m_Text_Time.text;
				}
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}


	/// <summary>
	/// Shows the pressed sprites on both the icon and the plus icon; Button_Pop puts back the
	/// released ones.
	/// </summary>
	public void Button_Push()
	{
		m_IconImage.sprite2D = m_Sprite_Icon_Push;
		m_PlusIconImage.sprite2D = m_Sprite_PlusIcon_Push;
	}
	
	public void Button_Pop()
	{
		m_IconImage.sprite2D = m_Sprite_Icon_Pop;
		m_PlusIconImage.sprite2D = m_Sprite_PlusIcon_Pop;
	}

	/// <summary>
	/// Progress of the spend animation, from 0 to 1; it is reset at the start of each run.
	/// </summary>
	float m_MinusCountTime = 0.0f;

	/// <summary>
	/// Start and end gauge values for the spend animation: stamina before and after spending, each
	/// capped at 100.
	/// </summary>
	float m_StaminaAni_Max;
	float m_StaminaAni_Cur;

	public void Set_Use_Stamina( int _useStamina )
	{
		// Example: stamina 100 and a cost of 5 animate the gauge from 1.0 to 0.95 and show "-5".
		m_StaminaAni_Max = UserData.stamina;

		if( m_StaminaAni_Max >= 100.0f )
			m_StaminaAni_Max = 100.0f;
		
		UserData.stamina -= _useStamina;
		
		m_MinusCount.text = (-_useStamina).ToString();
		
		m_StaminaAni_Cur = UserData.stamina;
		
		if( m_StaminaAni_Cur >= 100.0f )
			m_StaminaAni_Cur = 100.0f;
		
		StartCoroutine("StaminaMinusLoop");
	}

	IEnumerator StaminaMinusLoop()
	{
		m_MinusCountTime = 0.0f;

		// Over about one second, advanced by frame time, the "-n" label rises from y -0.9 to 27
		// and fades to transparent while the gauge eases down.
		m_MinusCount.gameObject.SetActive( true );
		
		while(true)
		{
			yield return null;
			
			m_MinusCount.gameObject.transform.localPosition = Vector3.Lerp( new Vector3(19.0f, -0.9f, 0), new Vector3(19.0f, 27.0f, 0) , m_MinusCountTime );
			m_MinusCount.color = Color.Lerp( new Color(1.0f, 0.0f, 0.0f, 1.0f), new Color(1.0f, 0.0f, 0.0f, 0 ), m_MinusCountTime );
			
			m_Gage.fillAmount =  Vector2.Lerp( new Vector2( 0.01f*m_StaminaAni_Max, 0.0f), new Vector2(0.01f*m_StaminaAni_Cur, 0.0f),m_MinusCountTime ).x;
			
			m_MinusCountTime += 1.0f * Time.deltaTime;
			
			if(m_MinusCountTime >= 1.0f)
			{
				// The last lerp ran with a value below 1, so the end values are set exactly before
				// the coroutine stops.
				m_MinusCount.gameObject.transform.localPosition = new Vector3(19.0f, 27.0f, 0);
				m_MinusCount.color = new Color(1.0f, 0.0f, 0.0f, 0 );
				m_Gage.fillAmount = new Vector2( 0.01f*m_StaminaAni_Cur, 0.0f ).x;
				
				yield break;
			}
		}
	}

	public void Button_Sound()
	{
		SoundManager.GetInstance ().Play_Common_SE ( COMMON.eSE.eSE_Button );
	}

}
