/*
 * Fills a yes/no confirmation popup for exchanging points for one trade item, then reports the
 * player's choice through a callback. Init must run before any tap: it stores the item and
 * callback, wires both buttons, and builds either the item layout or the character layout
 * depending on the item type. Icons load through AttachAssetBundleTexture components added to this
 * object. Each answer plays a sound, invokes the callback, then disables both buttons.
 */
using UnityEngine;
using System;
using Network;

/// <summary>
/// ポイント交換の確認ポップアップ
/// </summary>
public class PointExchangeConfirmationPopup : ViewBase
{
	public GameObject m_charaIcon;
	public GameObject m_itemIcon;
	public GameObject m_starRoot;

	public UILabel m_charaText;
	public UILabel m_itemText;

	private PointTradeItem m_item;
	private Action<bool> m_didTap;

	public override void Dispose ()
	{
		base.Dispose ();
	}

	//================================================================================
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="itemData">交換するアイテム</param>
	/// <param name="didTap">コールバック</param>
	public void Init( PointTradeItem itemData, Action<bool> didTap )
	{
		m_item = itemData;
		m_didTap = didTap;

		EventDelegate.Add( GetScript<UIButton>("common_pop_btn_yes").onClick, DidTapYes );
		EventDelegate.Add( GetScript<UIButton>("common_pop_btn_no").onClick, DidTapNo );

		string has = string.Empty;
		string num = string.Empty;
		
		// Item types other than ITEM and CHARACTER leave both icons and both labels untouched.
		switch( (E_ITEM_TYPE)itemData.m_item.ItemType )
		{
			case E_ITEM_TYPE.ITEM:
			{
				m_itemIcon.SetActive( true );
				m_charaIcon.SetActive( false );

				UITexture texture = GetScript<UITexture>("texture_item");
				string assetPath = string.Empty;
				// The icon source is chosen in priority order: the special ticket icon when
				// ImageFlag is 1, else an explicit image path, else the reward icon for ItemId1
				// read as a consume type.
				if( itemData.m_item.ImageFlag == 1 )
				{
					assetPath = DataBase.GetSpecialTicketIcon( itemData.m_item.ItemId1 );
				}
				else if( !string.IsNullOrEmpty(itemData.m_item.ItemImagePath) )
				{
					assetPath = itemData.m_item.ItemImagePath;
				}
				else
				{
					assetPath = DataBase.GetEventRewardIcon((EConsumeType)itemData.m_item.ItemId1) ;
				}
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( texture, assetPath, true);

				// A server-given name takes precedence over the fixed texts. Its counter suffix
				// depends on whether ItemId1 is at least 100.
				if( !string.IsNullOrEmpty( itemData.m_item.ItemName ) )
				{
					has = itemData.m_item.ItemName;

					if( itemData.m_item.ItemId1 >= 100 )
					{
						num = itemData.m_item.Count.ToString() + "枚";
					}
					else
					{
						num = itemData.m_item.Count.ToString() + "個";
					}
				}
				else if( itemData.m_item.ItemId1 == (int)EConsumeType.STONE || 
					itemData.m_item.ItemId1 == (int)EConsumeType.STONE_FREE )
				{
					has = SystemGlobalText.Instance.GetText(0, 177);
					num = itemData.m_item.Count.ToString() + "個";
				}
				else if( itemData.m_item.ItemId1 == (int)EConsumeType.SP_TICKET )
				{
					has = SystemGlobalText.Instance.GetText(0, 179);
					num = itemData.m_item.Count.ToString() + "個";
				}
				else if( itemData.m_item.ItemId1 == (int)EConsumeType.GIFT_TICKET )
				{
	 				has = SystemGlobalText.Instance.GetText(0, 178);
					num = itemData.m_item.Count.ToString() + "枚";
				}
				else if( itemData.m_item.ItemId1 >= 100 )
				{
					has = SystemGlobalText.Instance.GetText(0, 506);
					num = itemData.m_item.Count.ToString() + "枚";
				}
				else
				{
					// This fallback leaves num empty, so the label shows the name with no count.
					has = SystemGlobalText.Instance.GetText(0, 176);
				}

				// Text 659 is formatted with the cost and the combined name-and-count string as
				// its two arguments.
				m_itemText.text = String.Format( SystemGlobalText.Instance.GetText(0, 659), itemData.m_cost, has+num );
				break;
			}

			case E_ITEM_TYPE.CHARACTER:
			{
				m_itemIcon.SetActive( false );
				m_charaIcon.SetActive( true );

				UITexture face = GetScript<UITexture>("character_face_000");
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( face, DataBase.GetCharacterFace( itemData.m_item.Param ), true);

				UITexture level = GetScript<UITexture>("character_face_lv");
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( level, DataBase.GetCharacterFaceLvFrame( itemData.m_item.Param.rarity ), true);

				UITexture bg = GetScript<UITexture>("character_face_bg");
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( bg, DataBase.GetCharacterFaceBg( itemData.m_item.Param.attr ), true);

				// Each child's name must be the star prefix followed by an integer, or int.Parse
				// throws. Stars whose number is at most the rarity are shown.
				foreach( GameObject star in GameObjectEx.GetChildren( m_starRoot ) )
				{
					string name = star.name.Replace("common_pop_star_", string.Empty);
					int cnt = int.Parse( name );

					star.SetActive( cnt <= itemData.m_item.Param.rarity ? true : false );
				}

				has = SystemGlobalText.Instance.GetText(4, itemData.m_item.ItemId1);
				num = SystemGlobalText.Instance.GetText(9, itemData.m_item.ItemId2);
				string version = SystemGlobalText.Instance.GetText(10, itemData.m_item.ItemId3);

				// The version text is appended in parentheses only when table 10 returns a
				// non-empty entry for ItemId3.
				if (!String.IsNullOrEmpty(version))
				{
					num = num + "(" + version + ")";
				}

				m_charaText.text = String.Format( SystemGlobalText.Instance.GetText(0, 659), itemData.m_cost, has+num);
				break;
			}
		}
	}

	private void DidTapYes()
	{
		SoundManager.Instance.PlaySE( AudioCueName.SE_CUE_026 );

		m_didTap.Invoke( true );

		// Both buttons are disabled after the callback, so further taps on either do nothing.
		GetScript<UIButton>("common_pop_btn_yes").isEnabled = false;
		GetScript<UIButton>("common_pop_btn_no").isEnabled = false;
	}

	private void DidTapNo()
	{
		SoundManager.Instance.PlaySE( AudioCueName.SE_CUE_028 );

		m_didTap.Invoke( false );

		GetScript<UIButton>("common_pop_btn_yes").isEnabled = false;
		GetScript<UIButton>("common_pop_btn_no").isEnabled = false;
	}
}
