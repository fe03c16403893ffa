/*
 * Shows the three equipped-badge slots and the owned-badge count for one badge strip. Awake runs
 * once and hides both the icon and the empty image in every slot and blanks the count, so nothing
 * shows before data arrives. SetBadgeInfo then fills each slot from a BadgeData, loading two
 * texture layers per badge through AttachAssetBundleTexture components added to this object. The
 * same BadgeData is kept for GetBadgeData. The press handler sends scene changes through the
 * BaseManager on m_managerObj, so SetManagerObj or the inspector must supply that object first.
 */
using UnityEngine;

public class BadgeLeft : MonoBehaviour 
{
	public UIButton 				m_badgeBotton1; 	//★バッジ1ボタン
	public UIButton 				m_badgeBotton2;	 	//★バッジ2ボタン
	public UIButton 				m_badgeBotton3;	 	//★バッジ3ボタン
	public UILabel					m_badgeGetLabel;	//★バッジ個数ラベル

	public GameObject 				m_managerObj;		//★マネージャーオブジェクト

	private BadgeData m_BadgeData;
	/// <summary>
	/// Set by Awake and also by SetBadgeInfo. If data is set before this object first becomes
	/// active, the later Awake sees true and does not blank the slots that were just filled.
	/// </summary>
	private bool m_firstFlag;

	void Awake()
	{
		if( !m_firstFlag )
		{
			//バッジがついてない時にマークがついている事に対する修正PASS1/2
			m_badgeBotton1.gameObject.transform.FindChild("badge_0").gameObject.SetActive( false );
			// Each slot button is expected to have children named "badge_0" (the icon, with
			// "badge_layer1" and "badge_layer2" under it) and "badge_0_emptyimage". Any lookup
			// that finds nothing makes these chained calls throw.
			m_badgeBotton1.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( false );
			m_badgeBotton2.gameObject.transform.FindChild("badge_0").gameObject.SetActive( false );
			m_badgeBotton2.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( false );
			m_badgeBotton3.gameObject.transform.FindChild("badge_0").gameObject.SetActive( false );
			m_badgeBotton3.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( false );
			// The count label may be left unassigned, so it is checked before every use.
			if( m_badgeGetLabel != null )
			{
				m_badgeGetLabel.text = string.Empty;
			}

			m_firstFlag = true;
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void SetBadgeInfo( BadgeData badgeData )
	{
		// Marks the strip as initialised so a deferred Awake will not clear what is set below.
		m_firstFlag = true;

		m_BadgeData = badgeData;

		if( m_badgeGetLabel != null )
		{
			m_badgeGetLabel.text = badgeData.num.ToString(); 	//★個数セット
		}

		UITexture badgeTex = null;
		// A slot shows a badge only when the list reaches that index and its id is neither empty
		// nor "0". Otherwise the empty image is shown. For example, a list with ids {"12","0"}
		// fills slot 1 and shows empty images in slots 2 and 3.
		if( badgeData.badgeList.Length > 0 && badgeData.badgeList[0].id != "0" && !string.IsNullOrEmpty( badgeData.badgeList[0].id ) )
		{
			m_badgeBotton1.gameObject.transform.FindChild("badge_0").gameObject.SetActive( true ); //★アイコン1
			badgeTex = m_badgeBotton1.gameObject.transform.FindChild("badge_0/badge_layer1").gameObject.GetComponent<UITexture>();
			// Each call adds a new AttachAssetBundleTexture to this object. That component is
			// given the target UITexture and the icon name that DataBase builds from the badge's
			// type and three categories.
			gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo(badgeTex,DataBase.GetBadgeIcon1(badgeData.badgeList[0].type, badgeData.badgeList[0].category01, badgeData.badgeList[0].category02, badgeData.badgeList[0].category03),true);
			badgeTex = m_badgeBotton1.gameObject.transform.FindChild("badge_0/badge_layer2").gameObject.GetComponent<UITexture>();
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(badgeTex, DataBase.GetBadgeIcon2(badgeData.badgeList[0].type, badgeData.badgeList[0].category01, badgeData.badgeList[0].category02, badgeData.badgeList[0].category03), true);
			// The empty image is hidden only after both layers are queued, so the slot never shows
			// both images at once.
			m_badgeBotton1.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( false );
		}
		else
		{
			m_badgeBotton1.gameObject.transform.FindChild("badge_0").gameObject.SetActive( false );
			m_badgeBotton1.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( true );
		}
		
		// Same rule as slot 1, applied to list index 1.
		if( badgeData.badgeList.Length > 1 &&  badgeData.badgeList[1].id != "0" && !string.IsNullOrEmpty( badgeData.badgeList[1].id ) )
		{
			m_badgeBotton2.gameObject.transform.FindChild("badge_0").gameObject.SetActive( true ); //★アイコン1
			badgeTex = m_badgeBotton2.gameObject.transform.FindChild("badge_0/badge_layer1").gameObject.GetComponent<UITexture>();
			gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo(badgeTex,DataBase.GetBadgeIcon1(badgeData.badgeList[1].type, badgeData.badgeList[1].category01, badgeData.badgeList[1].category02, badgeData.badgeList[1].category03),true);
			badgeTex = m_badgeBotton2.gameObject.transform.FindChild("badge_0/badge_layer2").gameObject.GetComponent<UITexture>();
			gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo(badgeTex,DataBase.GetBadgeIcon2(badgeData.badgeList[1].type, badgeData.badgeList[1].category01, badgeData.badgeList[1].category02, badgeData.badgeList[1].category03),true);
			m_badgeBotton2.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( false );
		}
		else
		{
			m_badgeBotton2.gameObject.transform.FindChild("badge_0").gameObject.SetActive( false );
			m_badgeBotton2.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( true );
		}

		// Same rule again, applied to list index 2.
		if( badgeData.badgeList.Length > 2 && badgeData.badgeList[2].id != "0" && !string.IsNullOrEmpty( badgeData.badgeList[2].id ) )
		{
			m_badgeBotton3.gameObject.transform.FindChild("badge_0").gameObject.SetActive( true ); //★アイコン1
			badgeTex = m_badgeBotton3.gameObject.transform.FindChild("badge_0/badge_layer1").gameObject.GetComponent<UITexture>();
			gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo(badgeTex,DataBase.GetBadgeIcon1(badgeData.badgeList[2].type, badgeData.badgeList[2].category01, badgeData.badgeList[2].category02, badgeData.badgeList[2].category03),true);
			badgeTex = m_badgeBotton3.gameObject.transform.FindChild("badge_0/badge_layer2").gameObject.GetComponent<UITexture>();
			gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo(badgeTex,DataBase.GetBadgeIcon2(badgeData.badgeList[2].type, badgeData.badgeList[2].category01, badgeData.badgeList[2].category02, badgeData.badgeList[2].category03),true);
			m_badgeBotton3.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( false );
		}
		else
		{
			m_badgeBotton3.gameObject.transform.FindChild("badge_0").gameObject.SetActive( false );
			m_badgeBotton3.gameObject.transform.FindChild("badge_0_emptyimage").gameObject.SetActive( true );
		}
	}

	public BadgeData GetBadgeData()
	{
		return m_BadgeData;
	}

	public void SetManagerObj( GameObject managerObj )
	{
		m_managerObj = managerObj;
	}

	public void ChangeScene( string sceneName )
	{
		// Throws if m_managerObj is unset or has no BaseManager component. In BadgeListManager the
		// change happens only while that manager is idle.
		m_managerObj.GetComponent<BaseManager>().ChangeScene( sceneName );
	}

	//バッジ帯押下
	public void PressToBadgeListBottun()
	{
		SoundManager.Instance.PlaySE(0);
		// Plays sound effect 0, then asks the manager to switch to the "badgelist" scene.
		ChangeScene( "badgelist" );
	}
}
