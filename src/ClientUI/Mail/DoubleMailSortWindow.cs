/*
 * Drives a two-column picker for mail lists, column 0 for sort order and column 1 for filter, and
 * pages a list of items twenty at a time. CreateSortItems fills both grids with labelled rows.
 * InitSetting scrolls each column to the choice cached in GameStateManager for the scene type.
 * PushSortOK reads the scroll positions back through GetIndex, clamps them into m_retData, and
 * writes the result to GameStateManager and PlayerPrefs. SortStart, PageChange and Paging share
 * m_pageNum to show one page, reparenting visible items into the grid and updating the page
 * buttons and label.
 */
using UnityEngine;

public class DoubleMailSortWindow : MonoBehaviour {
	private const string csSORT_KEY = "MailBoxSort";

	/// <summary>
	/// m_panel and m_Grid are indexed by column, 0 for sort and 1 for filter, and must each hold
	/// two entries.
	/// </summary>
	public GameObject[]					m_panel;
	public GameObject[]                 m_Grid;
	public GameObject                   m_pref;					//プレハブ
	
	private int                         m_pageNum;
	
	public UILabel                      m_joukenTitle1;			//並び替え
	public UILabel                      m_joukenTitle2;			//絞込み

	private int                         m_mailtypeFilter;
	
	/// <summary>
	/// Holds the rows CreateSortItems made for each column. GetIndex reads their counts, so
	/// CreateSortItems must run before it.
	/// </summary>
	private GameObject[][]              m_sortItemObjs              = new GameObject[2][];
	/// <summary>
	/// Holds the chosen sort index at 0 and filter index at 1. PushSortOK keeps them within 0..1
	/// and 0..2, while SetDefaultChoice copies the cached values as they are.
	/// </summary>
	private int[]                       m_retData                   = new int[2]; 

	private SortSceneType				m_sceneType					= SortSceneType.eMail;	// ソートシーン種類

	void Start()
	{
		m_joukenTitle1.text = SystemGlobalText.Instance.GetText(SystemGlobalText.Type.SYSTEM_TEXT, 417);
		m_joukenTitle2.text = SystemGlobalText.Instance.GetText(SystemGlobalText.Type.SYSTEM_TEXT, 418);
	}

	/// <summary>
	/// 選択中の並び替え・絞込みを確定し、ウィンドウを閉じて保存します。
	/// </summary>
	public void PushSortOK()
	{
		// A column with no row under the centre (GetIndex returns -1) falls back to the first row,
		// and an index past the last row is pulled back to the last one.
		if(GetIndex(0) < 0) {
			m_retData[0]		= 0;
		} else if(GetIndex(0) >= 2) {
			m_retData[0]		= 1;
		} else {
			m_retData[0]		= GetIndex(0);
		}

		if( GetIndex(1) < 0) {
			m_retData[1]		= 0;
		} else if( GetIndex(1) >= 3) {
			m_retData[1]		= 2;
		} else {
			m_retData[1]		= GetIndex(1);
		}
		// SE入れる
		CloseSortWindow();
		SoundManager.Instance.PlaySE( 0 );
		gameObject.SetActive( false );
		// 現在のソートを下地処理
		GameStateManager.m_sortTypeChache[(int)m_sceneType]	= (enCharaSortType)GetSortType();
		GameStateManager.m_filterTypeChache[(int)m_sceneType] = (enFirterType)GetFilterType();
		PlayerPrefs.SetInt( "SORTTYPE_" + m_sceneType.ToString(),	(int)GetSortType() );	// ソート情報
		PlayerPrefs.SetInt( "FILTERTYPE_" + m_sceneType.ToString(),	(int)GetFilterType() );	// ソート情報
	}

	public void InitSetting( SortSceneType type = SortSceneType.eMail )
	{
		m_sceneType = type;

		SetDefaultChoice();
	}


	/// <summary>
	/// Restores the cached sort and filter for the current scene type and scrolls both columns to
	/// them. InitSetting sets m_sceneType first; otherwise the eMail default is used.
	/// </summary>
	public void SetDefaultChoice()
	{
		m_retData[0]			= (int)GameStateManager.m_sortTypeChache[(int)m_sceneType];
		m_retData[1]			= (int)GameStateManager.m_filterTypeChache[(int)m_sceneType];
		m_pageNum				= 0;
		
		SetChoiceIndex(0,m_retData[0]);
		SetChoiceIndex(1,m_retData[1]);
	}

	void Update() {
	}
	/// <summary>
	/// ウィンドウのオープン処理
	/// </summary>
	public void OpenSortWindow() {
		//ウィンドウ表示時背景暗転
		PopUpManager.Instance.CreatePopUpBG();
    }
    
	/// <summary>
	/// ウィンドウのクローズ処理
	/// </summary>
	public void CloseSortWindow() {
		//ウィダウ表示時背景暗転を戻す
		PopUpManager.Instance.DestroyPopUpBG();
    }

	public void CreateSortItems()
	{
		MailFilterType[] bFilter			= MailBox_NW_Manager.GetInst().GetMailFilter();
		MailSortType[] mSort				= MailBox_NW_Manager.GetInst().GetMailSort();

		for(int dim = 0; dim < 2; dim++)
		{
			// Rows from an earlier call are destroyed first, so calling this again rebuilds the
			// columns instead of stacking new rows.
			if(m_sortItemObjs[dim] != null)
			{
				for(int i = 0; i < m_sortItemObjs[dim].Length; i++)
				{
					if(m_sortItemObjs[dim][i] != null)
					{
						Destroy(m_sortItemObjs[dim][i]);
						m_sortItemObjs[dim][i] = null;
					}
				}
			}

			int	num			= 0;
			int length		= 0;

			//0列目なら、　ソート　1列目なら　フィルタ
			if( dim == 0 ) {
				// Row counts 2 and 3 must match the lengths of the GetCalumText arrays and the
				// upper bounds used in PushSortOK.
				length		= 2;
				num			= 419;
			} else {
				length		= 3;
				num			= 441;
			}

			m_sortItemObjs[dim] = new GameObject[length];

			for(int i = 0; i < length; i++ )
			{
				GameObject obj;
				obj	= GameObject.Instantiate( m_pref , Vector3.zero,Quaternion.identity ) as GameObject;
				
				obj.transform.parent			= m_Grid[dim].transform;
				obj.transform.localScale		= Vector3.one;
				obj.transform.localPosition		= Vector3.zero;
				// Rows are stacked downward one cellHeight apart, row i at y = -cellHeight × i,
				// the same spacing that SetChoiceIndex and GetIndex assume.
				obj.transform.localPosition		= new Vector3(0,-m_Grid[dim].GetComponent<UIGrid>().cellHeight * i,0);
				obj.GetComponent<PopUpSortItem>().SetText( 
					SystemGlobalText.Instance.GetText( SystemGlobalText.Type.SYSTEM_TEXT , GetCalumText( dim , i ) ) );
				
				//Index格納
				m_sortItemObjs[dim][i]	= obj;
			}
		}
	}
	
	
	// 並び替え、フィルタが二列なのでしょうがない対応
	public int GetCalumText( int calum , int index )
	{
		// Text ids are indexed [column][row]. A row outside 0..1 for column 0, or 0..2 for column
		// 1, throws IndexOutOfRangeException.
		int[][]			iTextTypes	=
			new int[][] { 
				new int[] { 581 , 582 ,   //昇順・降順
				},
				new int[] { 371 , 372 , 373 ,   //全フランチャイズ・AKBのみ・SKE48のみ
				}
		};
		return iTextTypes[ calum ][ index ];
	}

	public int GetTypeText( int calum , int index )
	{
		int[][]			iTextTypes	=
			new int[][] { 
				new int[] { 581 , 582 ,   //昇順・降順
				},
				new int[] { 371 , 372 , 373 ,   //全フランチャイズ・AKBのみ・SKE48のみ
				}
		};
		return iTextTypes[ calum ][ index ];
	}

	/// <summary>
	/// Gets the choice index of the given column.
	/// </summary>
	/// <returns>Choice index, or -1 if none.</returns>
	public int GetIndex( int calum )
	{
		// The row is the panel's y divided by cellHeight, rounded to the nearer row using the
		// remainder. With cellHeight 60 and y 100, the remainder 40 is above 30 and 100/60
		// truncates to 1. That returns row 2 for the filter column but -1 for the two-row sort
		// column.
		float		fPosY		= m_panel[calum].transform.localPosition.y;
		float		fPos		= fPosY % m_Grid[calum].GetComponent<UIGrid>().cellHeight;
		int 		iIndex		= -1;
		
		//グリッドの描写間隔
		fPosY					/= m_Grid[calum].GetComponent<UIGrid>().cellHeight;
		
		//もしグリッドの描写間隔が半分より大きかったら
		if(fPos > m_Grid[calum].GetComponent<UIGrid>().cellHeight / 2)
		{
			if( ( (int)fPosY + 1 )  < m_sortItemObjs[calum].Length && ( (int)fPosY + 1 ) >= 0 )
			{
				iIndex = (int)fPosY + 1;
			}
		}
		else	//半分以下だったら
		{
			if( ( (int)fPosY ) < m_sortItemObjs[calum].Length && ( (int)fPosY ) >= 0 )
			{
				iIndex = (int)fPosY;
			}
		}
		return iIndex;
	}

	/// <summary>
	/// Creates the sort items.
	/// </summary>
	public void CreateCharaSortItems()
	{
		CreateSortItems();
	}

	/// <summary>
	/// Gets the sort.
	/// </summary>
	/// <returns><c>enMailSortType</c> : Sort type</returns>
	public enMailSortType GetSortType()
	{
		// A negative stored index yields enIgnore; any other value is cast straight to the enum.
		int iIndex			= m_retData[0];

		if(iIndex >= 0)
		{
			return (enMailSortType)iIndex;
		}
		return enMailSortType.enIgnore;
	}

	/// <summary>
	/// Gets the filter.
	/// </summary>
	/// <returns><c>enMailFilterType</c> : Filter type</returns>
	public enMailFilterType GetFilterType()
	{
		int iIndex			= m_retData[1];

		if(iIndex >= 0)
		{
			return (enMailFilterType)iIndex;
		}
		return enMailFilterType.enIgnore;
	}

	public string GetSortText( enMailSortType	type )
	{
		// The text id is 430 plus the enum value, so sort type 1 reads text 431.
		return SystemGlobalText.Instance.GetText( SystemGlobalText.Type.SYSTEM_TEXT , 430 + (int)type );
	}

	public string GetFilterText( enMailFilterType type )
	{
		// Same scheme with base 448: filter type 2 reads text 450.
		return SystemGlobalText.Instance.GetText( SystemGlobalText.Type.SYSTEM_TEXT , 448 + (int)type );
	}

	/// <summary>
	/// Sets the choice index.
	/// <para>You set the scroll position of the column to the given index.</para>
	/// </summary>
	public void SetChoiceIndex( int calm , int index )
	{
		// Scrolls column calm so that row index sits at offset -cellHeight × index, then recentres
		// the grid on the nearest child.
		m_panel[calm].GetComponent<ScrollReseter>().SetScrollPosition(new Vector3(0,-m_Grid[calm].GetComponent<UIGrid>().cellHeight * index ,0) );
		m_Grid[calm].GetComponent<UICenterOnChild>().Recenter();
	}

	public void SetSortText( UILabel label )
	{
		enMailSortType		enIndex		= GetSortType();
		if( enIndex != enMailSortType.enIgnore )
		{
			// Uses the row table of GetTypeText, so sort index 1 shows text 582; enIgnore leaves
			// the label as it was.
			label.text					= SystemGlobalText.Instance.GetText( SystemGlobalText.Type.SYSTEM_TEXT , GetTypeText( 0 , (int)enIndex ) );
        }
    }
    
	/// <summary>
	/// Sets the filter text.
	/// <para>You set filter text.</para>
	/// </summary>
	/// <param name="label">Label.</param>
	public void SetFilterText(UILabel label ) {
		enMailFilterType enIndex = GetFilterType();
		if( enIndex != enMailFilterType.enIgnore) {
			label.text = SystemGlobalText.Instance.GetText( SystemGlobalText.Type.SYSTEM_TEXT , GetTypeText( 1 , (int)enIndex ) );
		}
	}

	/// <summary>
	/// Sets the sort text.
	/// <para>You set sort text.</para>
	/// </summary>
	/// <param name="label">Label.</param>
	/// <param name="sortList">Sort list.</param>
	public void SetSortText( UILabel label , MailSortType[] sortList )
	{
		enMailSortType		enIndex		= GetSortType();

		if( enIndex != enMailSortType.enIgnore )
		{
			// sortList is indexed by the sort value, so it needs more entries than that value.
			label.text	= sortList[ (int)enIndex ].sortName;
        }
	}

	/// <summary>
	/// Sets the filter text.
	/// </summary>
	/// <param name="label">Label.</param>
	/// <param name="filterList">Filter list.</param>
	public void SetFilterText(UILabel label , MailFilterType[] filterList )
	{
		enMailFilterType		enIndex		= GetFilterType();
		if( enIndex != enMailFilterType.enIgnore )
		{
			label.text	= filterList[ (int)enIndex ].filterName;
		}
    }

	/// <summary>
	/// スタート時の処理
	/// </summary>
	/// <param name="list">リスト.</param>
	/// <param name="panel">パネル.</param>
	/// <param name="grid">グリッド.</param>
	/// <param name="prevButton">前ページボタン.</param>
	/// <param name="nextButton">次ページボタン.</param>
	/// <param name="pageLabel">ページ情報ラベル.</param>
	public void SortStart( ref GameObject[] list , GameObject panel , GameObject grid , GameObject prevButton , GameObject nextButton , GameObject pageLabel )
	{
		enMailSortType		sortType	= GetSortType();
		enMailFilterType	filtrType	= GetFilterType();

		// Every call starts from the first page, whatever page was shown before.
		m_pageNum						= 0;
		Paging( ref list , panel , grid , prevButton , nextButton , pageLabel );
		
	    // The grid is laid out after Paging has reparented the page's items, and the panel's
	    // scroll is then reset.
	    grid.GetComponent<UIGrid>().Reposition();
		grid.GetComponent<UIGrid>().repositionNow = true;

		ScrollReseter scriptScroll = panel.GetComponent<ScrollReseter>();
		scriptScroll.GetComponent<ScrollReseter>().ResetScroll();
	}

	/// <summary>
	/// ページ切り替え時の処理
	/// </summary>
	/// <param name="changePageNum">変更後のページ番号.</param>
	/// <param name="list">リスト.</param>
	/// <param name="panel">パネル.</param>
	/// <param name="grid">グリッド.</param>
	/// <param name="prevButton">前ページボタン.</param>
	/// <param name="nextButton">次ページボタン.</param>
	/// <param name="pageLabel">ページ情報ラベル.</param>
	public void PageChange(int changePageNum, ref GameObject[] list, GameObject panel, GameObject grid, GameObject prevButton = null, GameObject nextButton = null, GameObject pageLabel = null){
		// The page number moves by changePageNum with no bounds check here; Paging disables the
		// previous and next buttons at the first and last page.
		m_pageNum			+= changePageNum;
		
		Paging( ref list, panel, grid, prevButton, nextButton, pageLabel );
		
	    grid.GetComponent<UIGrid>().Reposition();
		grid.GetComponent<UIGrid>().repositionNow = true;

		ScrollReseter scriptScroll = panel.GetComponent<ScrollReseter>();
		scriptScroll.GetComponent<ScrollReseter>().ResetScroll();
	}
	
	/// <summary>
	/// ページの取捨選択処理
	/// </summary>
	/// <param name="list">リスト.</param>
	/// <param name="panel">パネル.</param>
	/// <param name="grid">グリッド.</param>
	/// <param name="prevButton">前ページボタン.</param>
	/// <param name="nextButton">次ページボタン.</param>
	/// <param name="pageLabel">ページ情報ラベル.</param>
	public void Paging( ref GameObject[] list, GameObject panel, GameObject grid, GameObject prevButton, GameObject nextButton, GameObject pageLabel )
	{
		// Pages hold 20 items. calcNum counts only items not filtered out, so page 1 shows the
		// 21st to 40th of those, and filtered items are hidden on every page.
		int	pageMin								= m_pageNum * 20;				// ページ最小値
		int	pageMax								= (m_pageNum + 1) * 20;		// ページ最大値
		int	setNum								= 0;		// 設定数
		int calcNum								= 0;		// 設定数(絞込み考慮)

		for( int i = 0 ; i < list.Length ; i ++ )
		{
			GameObject		obj					= list[ i ];
			if( obj == null ){
				continue;
			}
	
			LessonFaceItem		scriptItem		= obj.GetComponent<LessonFaceItem>();
			bool				bPage			= ( !scriptItem.GetFilterOff() && calcNum >= pageMin && calcNum < pageMax );
			if( !scriptItem.GetFilterOff() )
			{
				calcNum++;
			}
			
			//表示対象なら
			if( bPage ){

				obj.SetActive( true );
				// Visible items are renamed item_0000, item_0001 and so on, in page order.
				obj.name				= "item_" + string.Format( "{0:0000}" , setNum );
				scriptItem.PageSW( true );
					
				//表示対象オブジェクトをgridの子オブジェクトにする
				obj.transform.parent			= grid.transform;
				obj.transform.localScale		= Vector3.one;
				setNum++;

			//表示対象外なら
			} else {

				obj.SetActive( false );
				// Hidden items are detached from the grid so that its Reposition lays out only the
				// current page.
				obj.transform.parent			= null;
				scriptItem.PageSW( false );
			}
		}

		int iMaxPage						= 0;
		if( calcNum >= 1 ){
			// The last page index comes from the visible count: 45 items give (45 - 1) / 20 = 2,
			// shown as "01/03" on the first page. With no items it stays 0, shown as "01/01".
			iMaxPage						= 0 + ( calcNum - 1 ) / 20;
		}
		// Only prevButton is checked, so passing it means nextButton and pageLabel must also be
		// given.
		if( prevButton != null ){
			
			bool				isEnablePrev	= m_pageNum > 0;
			bool				isEnableNext	= m_pageNum < iMaxPage;
			
			prevButton.GetComponent<UIButton>().isEnabled		= isEnablePrev;
			nextButton.GetComponent<UIButton>().isEnabled		= isEnableNext;
			
			prevButton.GetComponent<UIButton>().UpdateColor( isEnablePrev , true );
			nextButton.GetComponent<UIButton>().UpdateColor( isEnableNext , true );
			
			nextButton.GetComponent<UIButtonMessage>().enabled	= isEnableNext;
			prevButton.GetComponent<UIButtonMessage>().enabled	= isEnablePrev;
			
			pageLabel.GetComponent<UILabel>().text	= ( m_pageNum + 1 ).ToString( "D2" ) + "/" + ( iMaxPage + 1 ).ToString( "D2" );
		}
	}


	/// <summary>
	/// Disables both page buttons, updates their colour for the disabled state and clears the page
	/// label. Nothing happens when prevButton is null.
	/// </summary>
	public void PageObjInit( GameObject prevButton , GameObject nextButton , GameObject pageLabel )
	{
		if( prevButton != null ){
			
			prevButton.GetComponent<UIButton>().isEnabled			= false;
			nextButton.GetComponent<UIButton>().isEnabled			= false;

			prevButton.GetComponent<UIButton>().UpdateColor( false , false );
			nextButton.GetComponent<UIButton>().UpdateColor( false , false );
			
			nextButton.GetComponent<UIButtonMessage>().enabled	= false;
			prevButton.GetComponent<UIButtonMessage>().enabled	= false;
			
			pageLabel.GetComponent<UILabel>().text	= string.Empty;
		}
	}
}
