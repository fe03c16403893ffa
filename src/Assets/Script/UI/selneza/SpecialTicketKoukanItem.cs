/*
 * One row of the special ticket exchange list. It uses the same visibility culling and one-time
 * texture loading as the regular ticket row, and it also shows a photo marker when the item has a
 * photo. Taps and long taps on the face are forwarded to the manager with SendMessage under
 * separate method names.
 */
using UnityEngine;

public class SpecialTicketKoukanItem : MonoBehaviour 
{
	public UILabel m_nameLabel;
	public UILabel m_exLabel;
	public UILabel m_ticketNumLabel;
	public UITexture m_faceTexture;
	public UITexture m_rarityTexture;
	public UITexture m_bgTexture;
	
	private stTicketItemInfo m_info;
	private GameObject m_manager;
	/// <summary>
	/// Set on the first visible frame so the three textures load only once; SetParam with reset
	/// true clears it for reused rows.
	/// </summary>
	private bool m_bLoaded = false;

	private bool				m_bInit			= false;
	private bool				m_prevEnable	= false;
	private UIDraggablePanel	dragpanael		= null;

	public	GameObject			m_children;
	public	BoxCollider			m_collider;
	public	GameObject			m_photoObj;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// 描画範囲内かどうかを調べて、オン・オフ
		if( m_bInit ){
			Vector3	posA = this.transform.localPosition;
			// Example: row -490 with panel 200 gives |-75|, which stays shown; panel 800 gives
			// 525, which hides it.
			if( Mathf.Abs(posA.y + ((Component)dragpanael).gameObject.transform.localPosition.y + 215.0f) > 430.0f ){
				if( m_prevEnable ){
					SetItem( false );
				}
			}
			else{
				if( ! m_prevEnable ){
					if( ! m_bLoaded ){
						m_bLoaded = true;
						// 読み込み
						gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_faceTexture, DataBase.GetCharacterFace(m_info.m_unitParam), true);
						gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_rarityTexture, DataBase.GetCharacterFaceLvFrame(m_info.m_unitParam.rarity), true);
						gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgTexture, DataBase.GetCharacterFaceBg(m_info.m_unitParam.attr), true);
					}

					SetItem( true );
				}
			}
		}
	}

	void SetItem(bool sw)
	{
		m_children.SetActive( sw );
		m_prevEnable = sw;
		// あたり判定を止めないとＵＩコンポーネントが正しく描画されない
		m_collider.enabled = sw;
	}

	public stTicketItemInfo GetParam()
	{
		return m_info;
	}

	public void SetParam( GameObject obj , stTicketItemInfo info , bool reset = false )
	{
		m_manager = obj;
		m_info = info;
		m_nameLabel.text = SystemGlobalText.Instance.GetText(4, info.m_unitParam.id);
		m_exLabel.text = SystemGlobalText.Instance.GetText(9, info.m_unitParam.kind);
		if( SystemGlobalText.Instance.GetText(10, info.m_unitParam.accessory).Length != 0 )
		{
			m_exLabel.text += "(" + SystemGlobalText.Instance.GetText(10, info.m_unitParam.accessory) + ")";
		}
		if( dragpanael == null ){
			// The panel lookup runs once per row and is kept for later SetParam calls.
			dragpanael	= (UIDraggablePanel)NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
		}
		m_ticketNumLabel.text = info.m_ticketNum.ToString();

		// Item読み込み済み
		m_bInit = true;
		if(reset){
			m_bLoaded = false;
		}

		// 写真の更新
		if (m_photoObj)
		{
			// The marker shows only for a positive photo id and is hidden for zero or below;
			// nothing happens when m_photoObj is unassigned.
			if( info.m_photoId > 0 )
			{
				m_photoObj.SetActive(true);
			}
			else
			{
				m_photoObj.SetActive(false);
			}
		}
		// チラつかないよう表示は０番目をたたいておく
		SetItem( false );
	}

	public void PushButton()
	{
		if( m_manager != null ){
			m_manager.SendMessage("PushSpecialTicketKoukan", gameObject);
		}
	}

	public void LongTapFaceItem()
	{
		if( m_manager != null ){
			// Long taps go to a separate handler name, so the manager can tell them apart from
			// PushButton.
			m_manager.SendMessage("LongTapSpecialTicketKoukanItem", gameObject);
		}
	}
}
