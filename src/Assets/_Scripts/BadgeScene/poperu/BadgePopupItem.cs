/*
 * Shows one badge's detail popup and lets the player equip it in one of three slots.
 * SetBadgeItemData fills the text, type sprites, coloured progress, icon textures and grey-out
 * state, and marks the popup when the badge is already equipped. Start plays the in animations and
 * parks in enUpdate. Close and equip move to enEndStart, Update plays the out animations, waits
 * for both, then destroys the popup. Equipping changes the cached profile's badge list and the
 * popup's own badge strip, and then hands the same change to BadgeListManager, which sends it to
 * the server.
 */
using UnityEngine;

public class BadgePopupItem : MonoBehaviour 
{
	//処理ステップ
	private enum EnStep
	{
		/// <summary>
		/// Steps from enEndStart onward advance with m_step++, so their declared order is the order
		/// they run in.
		/// </summary>
		enInit = 0,			//初期化
		enUpdate,			//更新
		enEndStart,			//終了開始
		enEndWate,			//終了待ち
		enEnd				//終了
	};

	//メンバ変数
	EnStep				m_step;
	BadgeInfo			m_info;

	public UILabel		m_title;
	public UILabel		m_means;
	public UISprite		m_type;
	public UISprite		m_typeBg;

	public UILabel		m_progress;
	public UILabel		m_nextProgress;

	public UILabel		m_howtoget;
	public UILabel		m_nextHowtoget;
	
	public UITexture	m_layer1Texture;
	public UITexture	m_layer2Texture;
	public UISprite		m_layerBg;
	public GameObject 	m_onFrame;

	public AnimationController m_popAnimation;
	public AnimationController m_leftAnimation;

	public GameObject	m_managerObj;

	public BadgeInfo GetBadgeInfo()
	{
		return m_info;
	}

	// Use this for initialization
	void Start () 
	{
		// Begins in enUpdate, so enInit is passed over.
		m_step = EnStep.enUpdate;
		m_popAnimation.PlayInAnimation();
		m_leftAnimation.PlayInAnimation();
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( m_step )
		{
		case EnStep.enInit:
			//★初期化
			break;	
		case EnStep.enUpdate:
			break;	

		case EnStep.enEndStart:
			//★終了開始

			m_popAnimation.PlayOutAnimation();
			m_leftAnimation.PlayOutAnimation();
			m_step++;
			break;	
		case EnStep.enEndWate:
			//★終了待ち

			if( m_popAnimation.IsAnimationEnd()
			   && m_leftAnimation.IsAnimationEnd() )
			{
				// Moves on only when both the popup and the left-side animations have finished.
				m_step++;
			}
			
			break;

		case EnStep.enEnd:
			//★終了
			
			Destroy( gameObject );
			break;
		}
	}

	public void SetBadgeItemData( BadgeInfo badgeItemDate )
	{	
		m_info = badgeItemDate;

		m_title.text = badgeItemDate.name;
		m_means.text = badgeItemDate.description;
		m_howtoget.text = badgeItemDate.howtoget;

		// idCh "0" means there is nothing next to show, so "--" is shown.
		if(badgeItemDate.idCh != "0")
			m_nextHowtoget.text = badgeItemDate.howtogetCh;
		else
			m_nextHowtoget.text = "--";


		// Only types 1 and 2 change the sprites. Any other type keeps the sprites the prefab
		// already has.
		switch( badgeItemDate.type )
		{
		case 1:
			
			m_type.spriteName = "badge_upg_ribbon"; //★アイコン1
			m_typeBg.spriteName = "badge_upg_header_bg"; //★アイコン1
			break;
			
		case 2:
			
			m_type.spriteName = "badge_lim_ribbon"; //★アイコン1
			m_typeBg.spriteName = "badge_lim_header_bg"; //★アイコン1
			break;
		}

		string strColor = string.Empty;

		// A progressMax of 0 shows "--". Otherwise the current value is white when it equals the
		// maximum and colour 7FFFEE when it does not, with the "/max" part always white. For
		// example, 3 of 10 gives "[7FFFEE]3[FFFFFF]/10".
		if( badgeItemDate.progressMax == 0)
			m_progress.text = "--";
		else
		{
			if(badgeItemDate.progress == badgeItemDate.progressMax)
				strColor = string.Format("[FFFFFF]{0}", badgeItemDate.progress.ToString());
			else
				strColor = string.Format("[7FFFEE]{0}", badgeItemDate.progress.ToString());
			m_progress.text = strColor + string.Format("[FFFFFF]{0}", "/" + badgeItemDate.progressMax.ToString());
		}

		// The next-badge progress follows the same rules using the Ch fields, and shows "--" when
		// idCh is "0".
		if(badgeItemDate.idCh != "0")
		{
			strColor = string.Empty;
			if(badgeItemDate.progressMaxCh == 0)
				m_nextProgress.text = "--";
			else
			{
				if(badgeItemDate.progressCh == badgeItemDate.progressMaxCh)
					strColor = string.Format("[FFFFFF]{0}", badgeItemDate.progressCh.ToString());
				else
					strColor = string.Format("[7FFFEE]{0}", badgeItemDate.progressCh.ToString());
				m_nextProgress.text = strColor + string.Format("[FFFFFF]{0}", "/" + badgeItemDate.progressMaxCh.ToString());
			}
		}
		else
			m_nextProgress.text = "--";

		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_layer1Texture.GetComponent<UITexture>(), DataBase.GetBadgeIcon1(badgeItemDate.type, badgeItemDate.category01, badgeItemDate.category02, badgeItemDate.category03), true);
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_layer2Texture.GetComponent<UITexture>(), DataBase.GetBadgeIcon2(badgeItemDate.type, badgeItemDate.category01, badgeItemDate.category02, badgeItemDate.category03), true);
		

        // Status 2 greys out both icon layers and the background. Every other status resets them
        // to white.
        switch (badgeItemDate.status)
        {
            default:
                m_layer1Texture.color = Color.white;
                m_layer2Texture.color = Color.white;
                m_layerBg.color = Color.white;
                break;

            case 2:
                m_layer1Texture.color = DataBase.GRAY_OUT_COLOR;
                m_layer2Texture.color = DataBase.GRAY_OUT_COLOR;
                m_layerBg.color = DataBase.GRAY_OUT_COLOR;
                break;
        }


		// The frame is shown when any of the three equipped slots in the cached profile holds this
		// badge's id.
		BadgeData info = Badge_NW_Manager.GetInst().GetMyInfo().m_badgeInfo;

		m_onFrame.SetActive( false );

		for( int i = 0; i < 3; ++i )
		{
			if( info.badgeList[i].id == m_info.id )
			{
				m_onFrame.SetActive( true );
			}
		}
	}


	//1バッジ装着
	public void Press1Button()
	{
		BadgeSetButton( 0 );
	}

	//2バッジ装着
	public void Press2Button()
	{ 
		BadgeSetButton( 1 );; 
	}

	//3バッジ装着
	public void Press3Button()
	{ 
		BadgeSetButton( 2 );
	}

	//閉じるボタン
	public void PressCloseButton()
	{
		SoundManager.Instance.PlaySE( 2 );

		m_managerObj.GetComponent<BadgeListManager>().SetBGObjectEnable( false );
		
		m_step = EnStep.enEndStart;
	}

	public void BadgeSetButton( int index )
	{
		
		SoundManager.Instance.PlaySE( 0 );

		// A status-2 badge is not equipped. A message popup opens instead, and this popup is
		// destroyed at once, skipping the out animation.
		if( m_info.status == 2 )
		{
			m_managerObj.GetComponent<BadgeListManager>().SetBGObjectEnable( false );

			//期限切れ
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 536));
			PopUpManager.Instance.ChangeButtonType(2);
			
			Destroy( gameObject );

		}
		else
		{
			BadgeData tmp = Badge_NW_Manager.GetInst().GetMyInfo().m_badgeInfo;

			//前の装着バッジを外す
			for(int i=0; i<3; i++)
			{
				
				// Same rule as BadgeListManager.SetBadge: any slot already holding this id is
				// cleared, then the badge goes into the chosen slot.
				if( tmp.badgeList[i].id == m_info.id )
				{
					tmp.badgeList[i] = new BadgeInfo();
				}
			}
			
			tmp.badgeList[index] = m_info;
			
			//バッジ帯に反映
			gameObject.transform.FindChild("Camera/A_badge_on_L").gameObject.GetComponent<BadgeLeft>().SetBadgeInfo( tmp );
			
			//装着
			m_managerObj.GetComponent<BadgeListManager>().SetBadge( index, m_info );
			m_managerObj.GetComponent<BadgeListManager>().SetBGObjectEnable( false );
			
			m_step = EnStep.enEndStart;
		}
	}

	
	public void SetManagerObj( GameObject obj )
	{
		m_managerObj = obj;
	}
}
