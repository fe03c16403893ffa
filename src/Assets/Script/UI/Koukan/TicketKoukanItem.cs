/*
 * One row of a scrolling ticket exchange list. SetParam fills the labels, finds the enclosing
 * draggable panel and starts the row hidden. From then on Update shows the row only while it sits
 * inside a window measured against the panel's offset. Its face, frame and background textures are
 * loaded the first time it becomes visible. PushButton passes the row back to the manager through
 * SendMessage.
 */
using UnityEngine;

public class TicketKoukanItem : MonoBehaviour 
{
	public GameObject m_NameLabel;
	public GameObject m_SongLabel;
	public GameObject m_SkillKoukaLabel;
	public GameObject m_ticketNumLabel;
	public GameObject m_performNumLabel;
	public GameObject m_mentalNumLabel;
	public GameObject m_faceTexture;
	public GameObject m_faceBgTexture;
	public GameObject m_ReadoTexture;

		/// <summary>
		/// Found lazily in SetParam; Update reads it only after m_bInit is set, so SetParam must
		/// run first.
		/// </summary>
		private UIDraggablePanel dragpanael = null;
		private stTicketItemInfo m_info;
		private GameObject m_manager;
		/// <summary>
		/// Keeps the textures from loading more than once; SetParam with reset true clears it so
		/// that new info loads fresh textures.
		/// </summary>
		private bool m_bloaded = false;

		private bool			m_bInit			= false;
		private bool			m_prevEnable	= false;
		public	GameObject		m_children;
		public	BoxCollider		m_collider;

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
			// The row is hidden when its y plus the panel's y plus 215 lies outside ±430. For
			// example, row -300 with panel 100 gives 15 and is shown, while row -900 with panel 0
			// gives -685 and is hidden.
			if( Mathf.Abs(posA.y + ((Component)dragpanael).gameObject.transform.localPosition.y + 215.0f) > 430.0f ){
				if( m_prevEnable ){
					SetItem( false );
				}
			}
			else{
				if( ! m_prevEnable ){
					// Each first load adds three AttachAssetBundleTexture components, one per
					// texture.
					if( ! m_bloaded ){
						m_bloaded = true;
						// 読み込み
						gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_faceTexture.GetComponent<UITexture>(), DataBase.GetCharacterFace(m_info.m_unitParam), true);
						gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_ReadoTexture.GetComponent<UITexture>(), DataBase.GetCharacterFaceLvFrame(m_info.m_unitParam.rarity), true);
						gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_faceBgTexture.GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(m_info.m_unitParam.attr), true);
					}

					SetItem( true );
				}
			}
		}
	}

	void SetItem(bool sw)
	{
		// Children, collider and m_prevEnable switch together, so Update acts only on a change
		// between visible and hidden.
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
		m_NameLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, info.m_unitParam.id);
		m_SongLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(9, info.m_unitParam.kind);
		// The accessory name is appended in parentheses only when table 10 returns non-empty text.
		if( SystemGlobalText.Instance.GetText(10, info.m_unitParam.accessory).Length != 0 )
		{
			m_SongLabel.GetComponent<UILabel>().text += "(" + SystemGlobalText.Instance.GetText(10, info.m_unitParam.accessory) + ")";
		}
		m_SkillKoukaLabel.GetComponent<UILabel>().text = DataBase.GetSkillDeteil(info.m_unitParam);
		m_ticketNumLabel.GetComponent<UILabel>().text = info.m_ticketNum.ToString();
		m_performNumLabel.GetComponent<UILabel>().text = info.m_unitParam.perf.ToString();
		m_mentalNumLabel.GetComponent<UILabel>().text = info.m_unitParam.ment.ToString();

		if( dragpanael == null ){
			dragpanael	= (UIDraggablePanel)NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
		}

		// Item読み込み済み
		m_bInit = true;
		if(reset){
			m_bloaded = false;
		}

		// チラつかないよう表示は０番目をたたいておく
		SetItem( false );
	}

	public void PushButton()
	{
		if( m_manager != null ){
			// Sends this row's GameObject so the manager can read its info with GetParam.
			m_manager.SendMessage("PushTicketKoukan", gameObject);
		}
	}
}
