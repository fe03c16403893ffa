/*
 * Shows a popup with an item's icon, name and detail text over a shared popup background, and
 * closes it with an out-animation when its close button is tapped.
 */
using UnityEngine;
using System.Collections.Generic;

		
using System.Collections;

public class ItemDetailPopup : ViewBase {

	public void Init( PointTradeItem item ) 
	{
		PopUpManager.Instance.CreatePopUpBG();

		// 閉じるボタン
		EventDelegate.Add( GetScript<UIButton>( "btn_close" ).onClick, DidTapClose );

		#region Icon
		UITexture texture = GetScript<UITexture>( "icon_item" );
		string assetName = DataBase.GetItemIcon( item.m_item );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( texture, assetName, true );
		#endregion

		#region 情報
		GetScript<UILabel> ("label_item_title").text = DataBase.GetItemName (item.m_item);
		GetScript<UILabel> ("label_item_pop_details").text = item.m_textDetail;
		#endregion

		AnimationController animation = GetScript<AnimationController>( "pivot_item_pop_all" );
		animation.PlayInAnimation();
	}

	private void DidTapClose() 
	{
		SoundManager.Instance.PlaySE( eSE.SE_STICK );
		StartCoroutine( CloseAnim() );
		// The background is removed right away while the coroutine is still animating; the popup
		// itself is disposed only once IsPlayOutAnimation reports false.
		PopUpManager.Instance.DestroyPopUpBG();
	}

	private IEnumerator CloseAnim() 
	{
		AnimationController animation = GetScript<AnimationController>( "pivot_item_pop_all" );
		animation.PlayOutAnimation();
		while ( animation.IsPlayOutAnimation() )
		{
			yield return null;
		}

		Dispose();
	}
}
