/*
 * A category row whose name is an asset-bundle image chosen by tradeClass; tapping its UIButton
 * passes the category and this row's GameObject to the callback given to Init, if there is one.
 */
using System;
using UnityEngine;


public class ListItem_Point_CategoryList : ViewBase {

	private PointTradeCategory m_trade;
	private Action<PointTradeCategory, GameObject> m_didTap;

	public void Init( PointTradeCategory trade, Action<PointTradeCategory, GameObject> didTap ) {
		m_trade = trade;
		m_didTap = didTap;

		#region カテゴリ名
		UITexture name_texture = GetScript<UITexture>( "category_name" );
		AttachAssetBundleTexture att = gameObject.AddComponent<AttachAssetBundleTexture>();
		att.SetInfo(name_texture, DataBase.GetPointExchangeCategoryName(m_trade.tradeClass), true);
		#endregion

		EventDelegate.Add( this.GetComponent<UIButton>().onClick, DidTap );
	}

	private void DidTap() {
		if( m_didTap != null ) {
			m_didTap( m_trade, gameObject );
		}
	}
}
