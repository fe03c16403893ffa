/*
 * Runs a reusable popup announcing a badge upgrade or limit badge. CreatePopup activates the
 * object, plays the in-animation, and fills the title, text, ribbon, tint and icons from the item
 * data. Update waits for each animation to end, moving from start animation to main and from end
 * animation to end, where it deactivates the object. The two buttons act only in the main step,
 * and callers poll IsEnd to learn that the popup has closed.
 */
using UnityEngine;

public class BadgeClearWindow : MonoBehaviour {

	#region アニメーションコントローラー
	///===================================================
	/// <summary>アニメーションコントローラー</summary>
	public AnimationController	m_animationController;
	#endregion

	//===================================================
	#region パブリック UILabel
	public UILabel				m_titleText;
	public UILabel				m_mainText;
	#endregion
	//===================================================
	#region パブリック Gameobject
	public GameObject			m_subIconObject;
	#endregion
	//===================================================
	#region パブリック UITexture
	public UITexture			m_mainTexture01;
	public UITexture			m_mainTexture02;
	public UITexture			m_subTexture01;
	public UITexture			m_subTexture02;
	#endregion
	//===================================================
	#region パブリック UISprite
	public UISprite				m_tagSprite;
	public UISprite				m_mainBgSprite;
	public UISprite				m_subBgSprite;
	#endregion
	//===================================================
	#region プライベート STEP
	private STEP	m_step;
	/// <summary>
	/// Update handles none of eNONE, eMAIN or eEND, so the popup sits idle in those steps until a
	/// button or CreatePopup changes the step.
	/// </summary>
	private enum STEP
	{
		eNONE,
		eSTARTANIMATION,
		eMAIN,
		eENDANIMATION,
		eEND,
	}
	#endregion

	//===================================================
	/// <summary>フレーム更新</summary>
	// Update is called once per frame
	void Update () {
		switch( m_step )
		{
		case STEP.eSTARTANIMATION:
			// Until the in-animation finishes, the step is not eMAIN, so both buttons are ignored.
			if( m_animationController.IsAnimationEnd() )
			{
				m_step = STEP.eMAIN;
			}
			break;
		case STEP.eMAIN:
			break;
		case STEP.eENDANIMATION:
			if( m_animationController.IsAnimationEnd() )
			{
				m_step = STEP.eEND;
				// Deactivating stops Update, and IsEnd then stays true until the next CreatePopup.
				gameObject.SetActive( false );
			}
			break;
		}
	}
	//===================================================
	/// <summary>強化通知ポップアップ生成</summary>
	public void CreatePopup( ThemeItemData itemData ){
		gameObject.SetActive( true );
		m_animationController.PlayInAnimation();
		m_step = STEP.eSTARTANIMATION;
		
		m_titleText.text = itemData.title;
		m_mainText.text = itemData.text;
		
		// type is 1 for either grow badge, 2 for limit badges and 0 otherwise, and it selects the
		// icon set in GetBadgeIcon1/2. Other badge types keep the previous ribbon sprite.
		int type = 0;
		switch(itemData.badgeType)
		{
		case E_BADGETYPE.e_GROW_RELEASE:
		case E_BADGETYPE.e_GROW_UPGREADE:	
			m_tagSprite.spriteName = "badge_upg_ribbon";
			type = 1;
			break;
		case E_BADGETYPE.e_LIMIT_GET:
			m_tagSprite.spriteName = "badge_lim_ribbon";
			type = 2;
			break;
		}
		
		//解放などの特殊能力開放系は灰色に
		if( itemData.badgeType == E_BADGETYPE.e_GROW_RELEASE )
		{
			m_mainTexture01.color = DataBase.GRAY_OUT_COLOR;
			m_mainTexture02.color = DataBase.GRAY_OUT_COLOR;
			m_subTexture01.color = DataBase.GRAY_OUT_COLOR;
			m_subTexture02.color = DataBase.GRAY_OUT_COLOR;
			
			m_mainBgSprite.color = DataBase.GRAY_OUT_COLOR;
			m_subBgSprite.color = DataBase.GRAY_OUT_COLOR;
		}
		else
		{
			m_mainTexture01.color = Color.white;
			m_mainTexture02.color = Color.white;
			m_subTexture01.color = Color.white;
			m_subTexture02.color = Color.white;
			
			m_mainBgSprite.color = Color.white;
			m_subBgSprite.color = Color.white;	
		}
		
		// Each call adds a new AttachAssetBundleTexture component per icon to this object.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( 
			m_mainTexture01, 
			DataBase.GetBadgeIcon1(
				type,
				itemData.badgeData.category01,
				itemData.badgeData.category02,
				itemData.badgeData.category03
				), 
			true 
		);
		
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( 
			m_mainTexture02, 
			DataBase.GetBadgeIcon2(
				type,
				itemData.badgeData.category01,
				itemData.badgeData.category02,
				itemData.badgeData.category03
				), 
			true 
		);
		
		// The sub icon pair is shown only when category01Ch is positive, and it is loaded with the
		// same type as the main pair.
		if( itemData.badgeData.category01Ch <= 0 )
		{
			m_subIconObject.SetActive(false);
		}
		else
		{
			m_subIconObject.SetActive(true);
			
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( 
				m_subTexture01, 
				DataBase.GetBadgeIcon1(
					type,
					itemData.badgeData.category01Ch,
					itemData.badgeData.category02Ch,
					itemData.badgeData.category03Ch
					), 
				true 
			);
			
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( 
				m_subTexture02, 
				DataBase.GetBadgeIcon2( 
					type,
					itemData.badgeData.category01Ch,
					itemData.badgeData.category02Ch,
					itemData.badgeData.category03Ch
					), 
				true 
			);
		}
	}
	//===================================================
	/// <summary>終了処理用</summary>
	public bool IsEnd()
	{
		return m_step == STEP.eEND;
	}
	//===================================================
	/// <summary>バッジ一覧ボタン</summary>
	void BadgeButton()
	{
		// Opens the badge list scene, but only once the in-animation has finished and before
		// closing starts.
		if(m_step == STEP.eMAIN)
		{
			Application.LoadLevel("badgelist");
		}
	}
	//===================================================
	/// <summary>閉じるボタン</summary>
	void CloseButton()
	{
		if(m_step == STEP.eMAIN)
		{
			// Update finishes the close when this animation ends.
			m_animationController.PlayOutAnimation();
			m_step = STEP.eENDANIMATION;
		}
	}
}
