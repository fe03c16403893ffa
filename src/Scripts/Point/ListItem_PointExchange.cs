/*
 * Fills one row of the point exchange list from a PointTradeItem and forwards taps to callbacks
 * supplied by the list owner. Init shows the cost, the optional badges and a background variant,
 * then branches on the item type: ITEM rows show the item icon and count, and CHARACTER rows show
 * the face with its rarity frame and attribute background. The exchange tap and the two long taps
 * each pass the stored item, or its character parameter, to the matching callback when one was
 * given.
 */
using UnityEngine;
using System;

		

public class ListItem_PointExchange : ViewBase {

	private PointTradeItem m_itemData;
	private Action<PointTradeItem> m_didTapExchange;
	private Action<UnitParameter, string> m_didLongTapCharaFace;
	private Action<PointTradeItem> m_didLongTapItemIcon;

	public void Init( PointTradeItem itemData, Action<PointTradeItem> didTapExchange, Action<UnitParameter, string> didLongTapcharaFace, Action<PointTradeItem> didLongTapItemIcon ) {

		m_itemData = itemData;
		m_didTapExchange = didTapExchange;
		m_didLongTapCharaFace = didLongTapcharaFace;
		m_didLongTapItemIcon = didLongTapItemIcon;

		// 交換ボタン
		EventDelegate.Add( GetScript<UIButton>( "point_exchange_btn" ).onClick, DidTapExchange );

		// 長押し
		EventDelegate.Add( GetScript<LongTapButton>( "character_face_select" ).onLongTap, DidLongTapCharaFace );
		EventDelegate.Add( GetScript<LongTapButton>( "item_select" ).onLongTap, DidLongTapItemIcon );

		//共通部分
		GetScript<UILabel>( "point_exchange_lab_point" ).text = itemData.m_cost.ToString();
		// An m_coler value of 2 swaps in the alternative base sprite; any other value keeps the
		// prefab's sprite.
		if( itemData.m_coler == 2 ) {
			GetScript<UISprite> ("point_exchange_bg").spriteName = "selneza_point_exchange_base_new";
		}
			
		GetScript<UISprite>( "point_exchange_photo" ).gameObject.SetActive( itemData.m_photoId > 0 );
		GetScript<UISprite>( "point_exchange_new" ).gameObject.SetActive( itemData.m_isNew == 1 );

		string name = string.Empty;
		string desc = string.Empty;
		// Only one of the two tappable areas is active per type, so only the matching long-tap
		// handler can fire; for any other type neither area is toggled, and name and desc stay
		// empty.
		switch( itemData.m_item.ItemType ) {

		case (int)E_ITEM_TYPE.ITEM:
			GetScript<BoxCollider>( "item_select" ).gameObject.SetActive( true );
			GetScript<BoxCollider>( "character_face_select" ).gameObject.SetActive( false );

			UITexture item_icon = GetScript<UITexture>( "item_select/character_face_bg" );
			string assetName = DataBase.GetItemIcon( itemData.m_item );
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( item_icon, assetName, true );
			
			name = DataBase.GetItemName( m_itemData.m_item );
			desc = DataBase.GetItemNum( m_itemData.m_item );
			break;

		case (int)E_ITEM_TYPE.CHARACTER:
			GetScript<BoxCollider>( "item_select" ).gameObject.SetActive( false );
			GetScript<BoxCollider>( "character_face_select" ).gameObject.SetActive( true );

			UITexture charaface = GetScript<UITexture>( "character_face_000" );
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( charaface, DataBase.GetCharacterFace( itemData.m_item.Param ), true );

			UITexture rarity_icon = GetScript<UITexture>( "character_face_lv" );
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( rarity_icon, DataBase.GetCharacterFaceLvFrame( itemData.m_item.Param.rarity ), true );

			UITexture bg = GetScript<UITexture>( "character_face_select/character_face_bg" );
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( bg, DataBase.GetCharacterFaceBg( itemData.m_item.Param.attr ), true );

			name = SystemGlobalText.Instance.GetText ( TableKey.MEMBER, itemData.m_item.ItemId1 );
			desc = SystemGlobalText.Instance.GetText ( TableKey.REAL_CARD_TYPE, itemData.m_item.ItemId2 );
			string kind = SystemGlobalText.Instance.GetText ( TableKey.CHARA_KIND, itemData.m_item.ItemId3 );
			// The kind is appended only when its text exists, so desc "A" with kind "B" gives
			// "A(B)".
			if (!String.IsNullOrEmpty (kind)) {
				desc = desc + "(" + kind + ")";
			}
			break;
		}

		GetScript<UILabel>( "point_exchange_lab_name" ).text = name ;
		GetScript<UILabel>( "point_exchange_lab_title" ).text = desc ;
	}

	private void DidTapExchange() {

		if( m_didTapExchange != null ) {
			m_didTapExchange( m_itemData );
		}
	}

	private void DidLongTapCharaFace() {

		if( m_didLongTapCharaFace != null ) {
			SoundManager.Instance.PlaySE( eSE.SE_OK );
			// The second argument is always an empty string here.
			m_didLongTapCharaFace( m_itemData.m_item.Param, string.Empty );
		}
	}

	private void DidLongTapItemIcon() {

		// Rows without detail text ignore the long tap, so no sound plays and no popup callback
		// runs.
		if (string.IsNullOrEmpty (m_itemData.m_textDetail)) {
			return;
		}

		if( m_didLongTapItemIcon != null ) {
			SoundManager.Instance.PlaySE( eSE.SE_OK );
			m_didLongTapItemIcon( m_itemData );
		}
	}
}
