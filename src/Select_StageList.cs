/*
 * Builds the stage select map for the chosen chapter from saved string flags: secret item markers,
 * lock and clear animations for ten stages, a reward box and the selection marker. A stored
 * "False" marks an event still to be shown once, and Start plays its animation and then saves
 * "True". While such animations run, the shared m_isPopupAni flag is set, and Select_Stage ignores
 * taps until AniEnd or BoxEnd clears it. The Select_Stage_1 to _10 methods are button hooks that
 * pass a zero-based index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Spine.Unity;

public class Select_StageList : MonoBehaviour
{

	/// <summary>
	/// Four markers per chapter, in the order of the stage keys checked in Start.
	/// </summary>
	[SerializeField]
	List< GameObject > m_SecretItemList = new List< GameObject > ();

	[SerializeField]
	GameObject m_Spine_Select;

	[SerializeField]
	Chapter_Detail_Controller m_Chapter_Detail_Controller;

	[SerializeField]
	SkeletonAnimation m_Spine_Box;

	[SerializeField]
	List<Collider2D> m_Stage_ColliderList = new List<Collider2D>();

	[SerializeField]
	List<SkeletonAnimation> m_Spine_StageClearList = new List<SkeletonAnimation>();

	[SerializeField]
	List<SkeletonAnimation> m_Spine_StageLockList = new List<SkeletonAnimation>();


	StringBuilder m_Sb = new StringBuilder ();


	void Start()
	{
		if( COMMON.Common.Shared.m_SelectChapter == 1 )
		{
			// Any stored value counts as found; only chapters 1 and 2 have markers.
			if( DataManager.Shard.Load_Data( "Chapter_1_Stage_1_GetSecretItem" ) != null )
				m_SecretItemList[ 0 ].SetActive (true);

			if( DataManager.Shard.Load_Data( "Chapter_1_Stage_3_GetSecretItem" ) != null )
				m_SecretItemList[ 1 ].SetActive (true);
			
			if( DataManager.Shard.Load_Data( "Chapter_1_Stage_5_GetSecretItem" ) != null )
				m_SecretItemList[ 2 ].SetActive (true);
			
			if( DataManager.Shard.Load_Data( "Chapter_1_Stage_9_GetSecretItem" ) != null )
				m_SecretItemList[ 3 ].SetActive (true);

		} else if (COMMON.Common.Shared.m_SelectChapter == 2) {
			if( DataManager.Shard.Load_Data( "Chapter_2_Stage_1_GetSecretItem") != null )
				m_SecretItemList[0].SetActive(true);
			
			if( DataManager.Shard.Load_Data( "Chapter_2_Stage_3_GetSecretItem" ) != null )
				m_SecretItemList[1].SetActive(true);
			
			if( DataManager.Shard.Load_Data( "Chapter_2_Stage_6_GetSecretItem") != null )
				m_SecretItemList[2].SetActive(true);
			
			if( DataManager.Shard.Load_Data( "Chapter_2_Stage_9_GetSecretItem") != null )
				m_SecretItemList[3].SetActive(true);
		}

		// 스테이지 클리어기록 셋팅
		for( int i=1; i<=10; i++ )
		{
			m_Sb.Remove( 0, m_Sb.Length );
			m_Sb.Append( "Chapter_" );
			m_Sb.Append( COMMON.Common.Shared.m_SelectChapter.ToString() );
			m_Sb.Append ( "_UnlockStage_" );
			m_Sb.Append( i.ToString() );

			// The key is, for example, "Chapter_2_UnlockStage_4". Missing means locked, "False"
			// means just unlocked, and "True" means unlocked and already shown.
			string _isUnLock = DataManager.Shard.Load_Data( m_Sb.ToString() );

			if( _isUnLock != null)
			{
				if( !bool.Parse( _isUnLock ) ) {
					
					m_Spine_StageLockList[i-1].gameObject.SetActive( true );
					m_Spine_StageLockList[i-1].state.SetAnimation (0, "lock_2", false);
					
					// true.ToString() saves "True", and bool.Parse reads it back regardless of
					// case, so the unlock animation plays once.
					DataManager.Shard.Save_Data( m_Sb.ToString(), true.ToString() );
					
					m_Stage_ColliderList[i-1].enabled = true;
					
					COMMON.Common.Shared.m_isPopupAni = true;
					
					Invoke( "AniEnd", 1.0f );
					
				}else{
					m_Spine_StageLockList[i-1].gameObject.SetActive( false );
					m_Stage_ColliderList[i-1].enabled = true;
				}
			}
			else
			{
				// Stage 1 is open even without a key; other missing stages show the closed lock,
				// and their colliders are left as they are.
				if(i == 1)
				{
					m_Spine_StageLockList[i-1].gameObject.SetActive( false );
					m_Stage_ColliderList[i-1].enabled = true;
				}else{
					m_Spine_StageLockList[i-1].gameObject.SetActive( true );
					m_Spine_StageLockList[i-1].state.SetAnimation (0, "lock_1", false);
					
					COMMON.Common.Shared.m_isPopupAni = true;
					
					Invoke( "AniEnd", 1.0f );
				}
			}


			m_Sb.Remove( 0, m_Sb.Length );
			m_Sb.Append( "Chapter_" );
			m_Sb.Append( COMMON.Common.Shared.m_SelectChapter.ToString() );
			m_Sb.Append ( "_StageClearAni_" );
			m_Sb.Append( i.ToString() );
			
			// The clear key follows the same rule: "False" plays clear_1 once and may then give a
			// box, and "True" shows the settled clear_2.
			string _stageClearCheck = DataManager.Shard.Load_Data( m_Sb.ToString());
			
			if( _stageClearCheck != null )
			{
				if( !bool.Parse( _stageClearCheck ) ){
					
					m_Spine_StageClearList[i-1].gameObject.SetActive(true);
					
					m_Spine_StageClearList[i-1].state.SetAnimation (0, "clear_1", false);

					DataManager.Shard.Save_Data( m_Sb.ToString(), true.ToString() );
					
					// m_Sb is reused here for the box key; the next loop pass builds its own keys
					// afresh.
					m_Sb.Remove( 0, m_Sb.Length );
					m_Sb.Append( "Chapter_" );
					m_Sb.Append( COMMON.Common.Shared.m_SelectChapter.ToString() );
					m_Sb.Append ( "_Stage_" );
					m_Sb.Append( i.ToString() );
					m_Sb.Append( "_IsGetBox" );
					
					string _isGetBox = DataManager.Shard.Load_Data( m_Sb.ToString() );
					
					if(_isGetBox != null)
					{
						if( bool.Parse(_isGetBox) ) {
							
							// Get_BoxCount counts down 3, 2, 1, 0 and then back to 3; a missing
							// value is treated as 3.
							string _boxCount = DataManager.Shard.Load_Data("Get_BoxCount");
							
							if( _boxCount == null )
							{
								DataManager.Shard.Save_Data( "Get_BoxCount", "3");
								_boxCount="3";
							}
							
							COMMON.Common.Shared.m_isPopupAni = true;
							
							StringBuilder _key = new StringBuilder();
							
							
							_key.Append ("box_");
							// The animation name is box_ plus 5 minus the count: 3 gives box_2,
							// and 0 gives box_5.
							_key.Append ( (5 - int.Parse( _boxCount )).ToString() );
							
							
							m_Spine_Box.gameObject.SetActive( true );
							m_Spine_Box.state.SetAnimation(0,_key.ToString(),false);
							
							// Count 0 plays the longer final animation, waits 7.667 s and resets
							// the count to 3, which BoxEnd reads as the point to pay coins.
							if( int.Parse( _boxCount ) > 0 )
							{
								Invoke("BoxEnd", 5.0f );
								DataManager.Shard.Save_Data( "Get_BoxCount", (int.Parse( _boxCount ) - 1).ToString());
							}
							else
							{
								Invoke("BoxEnd", 7.667f );
								DataManager.Shard.Save_Data( "Get_BoxCount", "3");
							}
						}
						else
						{
							COMMON.Common.Shared.m_isPopupAni = true;
							Invoke( "AniEnd", 1.0f );
						}
						
					}else{
						COMMON.Common.Shared.m_isPopupAni = true;
						Invoke( "AniEnd", 1.0f );
					}
				
				}else{
					m_Spine_StageClearList[i-1].gameObject.SetActive( true );
					
					m_Spine_StageClearList[i-1].state.SetAnimation (0, "clear_2", false);
				}
			}
		}


		// 선택 표시 Spine Ani  마지막에 플레이한 스테이지
		m_Sb.Remove( 0, m_Sb.Length );
		m_Sb.Append( "Chapter_" );
		m_Sb.Append( COMMON.Common.Shared.m_SelectChapter.ToString() );
		m_Sb.Append ( "_LastPlayIndex" );


		string _lastStage = DataManager.Shard.Load_Data( m_Sb.ToString() );
		COMMON.Common.Shared.m_SelectStage = int.Parse(_lastStage);

		// The stored index is one-based, so stage 3 takes the marker position from collider 2.
		m_Spine_Select.transform.localPosition = m_Stage_ColliderList[COMMON.Common.Shared.m_SelectStage-1].gameObject.transform.localPosition;
	}

	/// <summary>
	/// Pays 100 coins only when the saved count reads 3. After a box, that means the count has just
	/// wrapped from 0. Example: saved 1 plays box_4 and saves 0 with no pay; saved 0 plays box_5
	/// and saves 3, so BoxEnd pays.
	/// </summary>
	void BoxEnd()
	{
		string _boxCount = DataManager.Shard.Load_Data("Get_BoxCount");
		
		if( int.Parse( _boxCount ) == 3 )
		{
			UserData.coin += 100;
		}
		
		m_Spine_Box.gameObject.SetActive( false );
		COMMON.Common.Shared.m_isPopupAni = false;
	}

	void AniEnd()
	{
		// A box animation still playing keeps taps blocked until BoxEnd.
		if( !IsInvoking( "BoxEnd" ) )
			COMMON.Common.Shared.m_isPopupAni = false;
	}



	/// <summary>
	/// _index is zero-based, and m_SelectStage stores it plus one. Taps are dropped while
	/// m_isPopupAni is set, and tapping the already selected stage changes nothing.
	/// </summary>
	void Select_Stage( int _index )
	{
		if(COMMON.Common.Shared.m_isPopupAni)
			return;

		if( COMMON.Common.Shared.m_SelectStage != _index + 1  ) 
		{
			COMMON.Common.Shared.m_SelectStage = _index+1;
			
			m_Spine_Select.transform.localPosition = m_Stage_ColliderList[_index].gameObject.transform.localPosition;
		}
	}

	public void Select_Stage_1()
	{
		Select_Stage( 0 );
	}

	public void Select_Stage_2()
	{
		Select_Stage( 1 );


	}

	public void Select_Stage_3()
	{
		Select_Stage( 2 );
	}

	public void Select_Stage_4()
	{
		Select_Stage( 3 );
	}

	public void Select_Stage_5()
	{
		Select_Stage( 4 );
	}

	public void Select_Stage_6()
	{
		Select_Stage( 5 );
	}

	public void Select_Stage_7()
	{
		Select_Stage( 6 );
	}

	public void Select_Stage_8()
	{
		Select_Stage( 7 );
	}

	public void Select_Stage_9()
	{
		Select_Stage( 8 );
	}

	public void Select_Stage_10()
	{
		Select_Stage( 9 );
	}
}
