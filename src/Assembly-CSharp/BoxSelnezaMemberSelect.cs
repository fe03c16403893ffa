/*
 * Lists members as selectable items and records up to m_maxSelwect picks in fixed slots.
 * MemberItemsCreate must run first: it sizes the slot array, builds one item per member, refreshes
 * the count label and applies the full kana filter. PushOshimenItem toggles an item into the first
 * free slot or out of its slot. CheakMember requires every slot to be filled, and GetSelectMember
 * returns the IDs in slot order. Filterring shows only the items whose name starts with a
 * character in the given range.
 */
using UnityEngine;

public class BoxSelnezaMemberSelect : MonoBehaviour {

	public GameObject 	    m_memberPref;
	public GameObject       m_memberPanel;
	public GameObject 	    m_memberGrid;
	public UILabel 		    m_selectNum;				//推しメン選択数ラベル
	private GameObject[]	m_memberItems;				//推しメンリスト	
	private GameObject[]	m_selectMember;				//推しメン選択
	public int 				m_maxSelwect;				//推しメン選択最大数

	public void MemberItemsCreate(BoxSelnezaMemberData[] memberList , int memberNum = 7)
	{
		m_maxSelwect = memberNum;
		// Slot count equals memberNum, which defaults to 7.
		m_selectMember = new GameObject[ m_maxSelwect ];
		m_memberItems = new GameObject[ memberList.Length ];
		
		for( int i = 0; i < m_memberItems.Length; ++i ){
			GameObject	obj;
			obj = ( GameObject )Instantiate( m_memberPref );
			obj.GetComponent<UIDragPanelContents>().draggablePanel	= m_memberPanel.GetComponent<UIDraggablePanel>();
			obj.transform.parent	= m_memberGrid.transform;
			obj.transform.localScale		= new Vector3( 0.6f, 0.6f ,1.0f );
			// Names are zero-padded to three digits, for example item_007.
			obj.name = "item_" + string.Format("{0:000}", i);
			
			int memberID = 0;
			int originalId = 0;

			memberID = memberList[i].member;
			// originalId depends only on the selected group and stays 0 if no case matches.
			switch( GameStateManager.g_selectedGroup )
			{
			case SELECTED_GROUP.SELECTED_GROUP_AKB:	originalId = 1;		break;
			case SELECTED_GROUP.SELECTED_GROUP_SKE:	originalId = 100001;break;
			case SELECTED_GROUP.SELECTED_GROUP_NMB:	originalId = 200001;break;
			case SELECTED_GROUP.SELECTED_GROUP_HKT:	originalId = 300001;break;
			}

			m_memberItems[i] = obj;
			//推しメンの置き換え
			m_memberItems[i].GetComponent<OshimenItem>().CreateOshimenItem(
				this.gameObject,
				i,
				memberID,
				SystemGlobalText.Instance.GetText(4, memberID),
				originalId,
				false,
				false,
				false,
				1,
				1
				);
			obj.SetActive(true);
		}
		m_memberGrid.GetComponent<UIGrid>().Reposition();
		ShowSelectNum();
		// The initial range from あ to ん is compared by char code, which covers names that start
		// with hiragana.
		Filterring('あ', 'ん');
	}
	
	private void PushOshimenItem( GameObject obj ){
		OshimenItem item	= obj.GetComponent<OshimenItem>();
		int index	= -1;
		// A single pass both looks for this item so it can be deselected and records the first
		// empty slot.
		for( int i = 0; i < m_selectMember.Length; ++i ){
			if( obj == m_selectMember[i] ){
				m_selectMember[i]	= null;
				item.SetFrame( false );
				ShowSelectNum();
				SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
				return;
			}
			if( m_selectMember[i] == null && index == -1 ){
				index	= i;
			}
		}
		
		// When every slot is full, index stays -1, so nothing is selected, but the label is still
		// refreshed and the sound still plays.
		if( index != -1 ){
			item.SetFrame( true );
			m_selectMember[index]	= obj;
		}
		ShowSelectNum();
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
	}

	/// <summary>
	/// Stops at the first empty slot and shows a confirm popup with text 626.
	/// </summary>
	public bool CheakMember()
	{
		for( int i = 0; i < m_selectMember.Length; ++i ){
			if( m_selectMember[i] == null ){
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 626));
				PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
				return false;
			}
		}
		return true;
	}
	
	public int[] GetSelectMember()
	{
		// Results follow slot order, not tap order. Freed slots are reused, so deselecting slot 0
		// and then picking a new member puts that member first.
		int[] ret	= new int[ m_selectMember.Length ];
		for( int i = 0; i < ret.Length; ++i ){
			ret[i]	= m_selectMember[i].GetComponent<OshimenItem>().GetID();
		}
		return ret;
	}
	

	private void ShowSelectNum(){
		int cnt	= 0;
		for( int i = 0; i < m_selectMember.Length; ++i ){
			if( m_selectMember[i] != null ){
				cnt++;
			}
		}
		// Shows the count as, for example, "3/7".
		m_selectNum.text	= cnt.ToString() + "/" + m_maxSelwect.ToString();
	}

 
	//絞り込みメンバー表示
	public void Filterring(char startChar, char endChar)
	{
		for(int i = 0; i < m_memberItems.Length; ++i)
		{
			if(m_memberItems[i] == null)
			{
				continue;
			}
			string name = SystemGlobalText.Instance.GetText(SystemGlobalText.eTypeList.MemberName, m_memberItems[i].GetComponent<OshimenItem>().GetID() );
			// A missing name becomes a space, whose code lies below あ, so that item is hidden for
			// any kana range.
			if (name == null)
			{
				name = " ";
			}
			m_memberItems[i].SetActive(name[0] >= startChar && name[0] <= endChar);
		}
		// Re-lays out the grid so hidden items leave no gaps, then resets the scroll position.
		m_memberGrid.GetComponent<UIGrid>().Reposition();
		m_memberPanel.GetComponent<ScrollReseter>().ResetScroll();
	}

	public void PressFilterring(NameFilterMenu menu)
	{
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
		Filterring(menu.m_filterStart, menu.m_filterEnd);
	}

	public void OnClearMember()
	{
		for( int cnt = 0; cnt < m_selectMember.Length; ++cnt ){
			if( m_selectMember[cnt] != null ){
				m_selectMember[cnt].GetComponent<OshimenItem>().SetFrame( false );
				m_selectMember[cnt]	= null;
			}
		}
		ShowSelectNum();
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_MENU_CANCEL);
	}
}
