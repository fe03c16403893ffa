/*
 * Drives a two-column picker, one column for sort order and one for filter, then applies the
 * chosen pair to an array of unit entries and shows the result as twenty-icon pages.
 * CreateSortItems fills both columns, InitSetting/SetDefaultChoice scroll them to the choice
 * cached in GameStateManager for the current scene type, and PushSortOK reads the scrolled
 * positions back into m_retData and stores them in that cache and in PlayerPrefs. SortStart then
 * sorts (SortItem, SortABC), sets each entry's isActive through a filter method, and hands off to
 * Paging, which reuses or instantiates LessonFaceItem icons and configures each through
 * IconCreate. m_pageNum is shared by SortStart, PageChange and Paging, and m_sceneType must be set
 * by InitSetting before a choice is saved or icons are built.
 */
using System.Linq;
using UnityEngine;

public class DoubleSortWindow : MonoBehaviour
{
	/// <summary>
	/// Scroll panels indexed by column: 0 is the sort column, 1 the filter column; GetIndex reads
	/// their local y to work out the choice.
	/// </summary>
	public GameObject[] m_panel;
	/// <summary>
	/// Grids matching m_panel by index; their UIGrid cellHeight is the step used both to place
	/// items and to turn a scroll offset into an index.
	/// </summary>
	public GameObject[] m_Grid;

	/// <summary>
	/// Item objects per column, rebuilt by CreateSortItems; their lengths (14 and 19) also bound
	/// the indices GetIndex returns.
	/// </summary>
	private GameObject[][] m_sortItemObjs = new GameObject[2][];


	public GameObject m_pref;
	/// <summary>
	/// Zero-based page shown by Paging; each page covers twenty active entries.
	/// </summary>
	private int m_pageNum = 0; 

	public UILabel m_joukenTitle1;
	public UILabel m_joukenTitle2;

	/// <summary>
	/// [0] holds the sort index and [1] the filter index; GetSortType and GetFilterType cast these
	/// to their enums, so they must be written before either is read.
	/// </summary>
	private int[] m_retData = new int[2];
	
	private SortSceneType m_sceneType;
	/// <summary>
	/// Once set by SetForceSortInUnit, nothing in this class clears it; while set, SortItem and
	/// SortABC first group entries by their forced unit number.
	/// </summary>
	private bool m_forceSortInUnit = false;


	//"設定ー＞デフォルトに戻る"時に前回のページを引き継ぐための変数
	private int m_prevpageNum = 0;

	//キャラのプレハブ
	public GameObject m_charaPref;
	//マネージャー
	public GameObject m_Manager;

	public UIDraggablePanel m_draggablePanel;

	/// <summary>
	/// Original ids that IconCreate marks on the icon; in the eUnit scene at least five entries are
	/// read.
	/// </summary>
	public int[] m_unitIndex;

	/// <summary>
	/// Sort key given to no-data rows while m_forceSortInUnit is on; the same 999 goes to rows
	/// without a forced number, so both fall behind any forced number below it.
	/// </summary>
	public const int cOUT_UNIT_INDEX = 999;

	public LiveBonusData[] m_liveBonusData;
	/// <summary>
	/// In the eUnit scene, slot i holding an entry's originalId makes IconCreate call
	/// SelectUnit(i); at least five entries are read.
	/// </summary>
	public int[] m_selectUnit;

	public enum TutorialSortMode{
		None,
		Base,
		Partner
	}
	/// <summary>
	/// Any value other than None makes SortItem ignore the chosen sort type and put the tutorial
	/// unit first.
	/// </summary>
	public TutorialSortMode m_tutorialMode = TutorialSortMode.None;

	/// <summary>
	/// -1 means no tutorial unit; IconCreate skips the tutorial highlight in that case.
	/// </summary>
	public int m_tutorialBaseId = -1;
	public int m_tutorialPartnerId = -1;

	/// <summary>
	/// ソート終了時の解除をOFFにする
	/// </summary>
	public void SetForceSortInUnit()
	{
		m_forceSortInUnit = true;
	}

	public void PushSortOK()
	{
		// GetIndex returns -1 when the scroll position falls outside the items, so -1 becomes
		// index 0 here, and anything at or past the column's 14 items is clamped to 13.
		if(GetIndex(0)<0)
		{
			m_retData[0] = 0;
		}
		else if(GetIndex(0) >= 14)
		{
			m_retData[0] = 13;
		}
		else
		{
			m_retData[0] = GetIndex(0);
		}


		// Same clamp for the filter column, whose 19 items give a top index of 18.
		if(GetIndex(1)<0)
		{
			m_retData[1] = 0;
		}
		else if(GetIndex(1) >= 19)
		{
			m_retData[1] = 18;
		}
		else
		{
			m_retData[1] = GetIndex(1);
		}

		CloseSortWindow();
		SoundManager.Instance.PlaySE(SeScriptableObject.SystemSEType.WINDOW_OPEN);
		gameObject.SetActive(false);

		// m_retData is already updated above, so GetSortType and GetFilterType return the new
		// choice; the cache slot comes from m_sceneType set in InitSetting.
		GameStateManager.m_sortTypeChache[(int)m_sceneType] = GetSortType();
		GameStateManager.m_filterTypeChache[(int)m_sceneType] = GetFilterType();

		// PlayerPrefに記憶
		PlayerPrefs.SetInt("SORTTYPE_"+m_sceneType.ToString(), (int)GetSortType());
		PlayerPrefs.SetInt("FILTERTYPE_"+m_sceneType.ToString(), (int)GetFilterType());
	}


	// Use this for initialization
	void Start () {
		m_joukenTitle1.text = SystemGlobalText.Instance.GetText(0, 417);
		m_joukenTitle2.text = SystemGlobalText.Instance.GetText(0, 418);
	}

	public void InitSetting(SortSceneType type = SortSceneType.eCharacterList)
	{
		// Scene type must be set first because SetDefaultChoice reads the cache slot for it.
		m_sceneType = type;
		SetDefaultChoice();
	}

	public void SetDefaultChoice(){
		// Restores the last confirmed choice for this scene and returns to page 0 before scrolling
		// both columns to it.
		m_retData[0] = (int)GameStateManager.m_sortTypeChache[(int)m_sceneType];
		m_retData[1] = (int)GameStateManager.m_filterTypeChache[(int)m_sceneType];
		m_pageNum = 0;

		SetChoiceIndex(0, m_retData[0]);
		SetChoiceIndex(1, m_retData[1]);
	}

	// Update is called once per frame
	void Update () {

	}

	public void OpenSortWindow()
	{
		// Only creates and destroys the shared popup background; PushSortOK calls CloseSortWindow
		// itself.
		PopUpManager.Instance.CreatePopUpBG();
	}
	public void CloseSortWindow()
	{
		PopUpManager.Instance.DestroyPopUpBG();
	}



	

	public void CreateSortItems()
	{
		for (int i = 0; i < 2; i++)
		{			
			// Items from an earlier call are destroyed first, so calling this again does not stack
			// a second set under the grids.
			if(m_sortItemObjs[i] != null)
			{
				for (int j = 0; j < m_sortItemObjs[i].Length; j++)
				{
					if(m_sortItemObjs[i][j] != null)
					{
						Destroy(m_sortItemObjs[i][j]);
						m_sortItemObjs[i][j] = null;
					}
				}
			}

			int textIndex = 0;
			int max = 0;

			if(i == 0)
			{
				textIndex = 419;
				// Item counts 14 and 19 must match the array lengths in GetCalumText and
				// GetTypeText and the clamps in PushSortOK.
				max = 14;
			}
			else
			{
				textIndex = 441;
				max = 19;
			}
			
			m_sortItemObjs[i] = new GameObject[max];
			for(int t=0;t<max;t++)
			{
				GameObject itemObj = Instantiate(m_pref, Vector3.zero, Quaternion.identity) as GameObject;
				itemObj.transform.parent = m_Grid[i].transform;
				itemObj.transform.localScale = Vector3.one;
				itemObj.transform.localPosition = Vector3.zero;
				// Items step down by one cellHeight each, e.g. a cellHeight of 40 places item 3 at
				// y = -120; GetIndex assumes this spacing.
				itemObj.transform.localPosition = new Vector3(0.0f, -m_Grid[i].GetComponent<UIGrid>().cellHeight*t);
				// Column items use the labels from GetCalumText; the label shown after confirming
				// comes from GetTypeText instead.
				itemObj.GetComponent<PopUpSortItem>().SetText(SystemGlobalText.Instance.GetText(0, GetCalumText(i, t)));
				m_sortItemObjs[i][t] = itemObj;
			}
		}
	}

	/// <summary>
	/// Maps a column and item index to a text id for SystemGlobalText; an index past 13 for column
	/// 0 or 18 for column 1 throws IndexOutOfRangeException.
	/// </summary>
	public int GetCalumText(int calum, int index)
	{
		int[][] list = new int[2][];
		list[0] = new int[14]{419,420,421,422,423,424,425,426,427,428,429,570,571,572};
		list[1] = new int[19]{441,442,443,444,445,446,447,514,573,574,575,576,577,578,596,597,634,579,580};
		return list[calum][index];
	}

	/// <summary>
	/// Text ids for the confirmed choice, used by SetSortText and SetFilterText; same shape and
	/// bounds as GetCalumText.
	/// </summary>
	public int GetTypeText(int calum, int index)
	{
		int[][] list = new int[2][];
		list[0] = new int[14]{430,431,432,433,434,435,436,437,438,439,440,570,571,572};
		list[1] = new int[19]{448,449,450,451,452,453,454,514,573,574,575,576,577,578,596,597,634,579,580};
		return list[calum][index];
	}

	/// <summary>
	/// Turns the panel's y offset into an item index by dividing by cellHeight and rounding up only
	/// when the remainder is past half a cell. With cellHeight 100, y = 250 leaves remainder 50,
	/// not past half, so the index is 2; y = 260 leaves 60, giving 3. The cast truncates toward
	/// zero, so y = -30 gives 0 while y = -120 gives -1. Results outside the column's items come
	/// back as -1.
	/// </summary>
	public int GetIndex(int calum)
	{
		float pos = m_panel[calum].transform.localPosition.y;
		float border = pos%m_Grid[calum].GetComponent<UIGrid>().cellHeight;
		int retIndex = -1;
		pos /= m_Grid[calum].GetComponent<UIGrid>().cellHeight;
		if(border>m_Grid[calum].GetComponent<UIGrid>().cellHeight/2.0f)
		{
			if((int)pos+1 < m_sortItemObjs[calum].Length && (int)pos+1 >= 0)
			{
				retIndex = (int)pos+1;
			}
		}
		else
		{
			if((int)pos < m_sortItemObjs[calum].Length && (int)pos >= 0)
			{
				retIndex = (int)pos;
			}
		}
		return retIndex;
	}



	public void CreateCharaSortItems()
	{
		CreateSortItems();
	}

	public enCharaSortType GetSortType()
	{
		int index = m_retData[0];
		// A negative stored index maps to enIgnore, which SortItem treats as no sorting and
		// SetSortText leaves the label unchanged for.
		if(index >=0)
		{
			return (enCharaSortType)index;
		}
		else
		{
			return enCharaSortType.enIgnore;
		}
	}

	public enFirterType GetFilterType()
	{
		int index = m_retData[1];
		if(index >= 0)
		{
			return (enFirterType)index;
		}
		else
		{
			return enFirterType.enIgnore;
		}
	}

	public string GetSortText(enCharaSortType type)
	{
		// Text id is 430 plus the enum value, so enum value 2 reads text 432.
		return (SystemGlobalText.Instance.GetText(0, 430+(int)type));
	}

	public string GetFilterText(enFirterType type)
	{
		return (SystemGlobalText.Instance.GetText(0, 448+(int)type));
	}

	public void SetChoiceIndex(int calm, int index)
	{
		//calm:0=>ソート,1=>フィルター
		m_panel[calm].GetComponent<ScrollReseter>().SetScrollPosition(new Vector3(0.0f, -m_Grid[calm].GetComponent<UIGrid>().cellHeight*index, 0.0f));
		m_Grid[calm].GetComponent<UICenterOnChild>().Recenter();
	}

	public void SetSortText(UILabel label)
	{
		enCharaSortType type = GetSortType();
		// For enIgnore the label keeps whatever text it already had.
		if(type != enCharaSortType.enIgnore)
		{
			label.text = SystemGlobalText.Instance.GetText(0, GetTypeText(0, (int)type));
		}
	}
	public void SetFilterText(UILabel label)
	{
		enFirterType type = GetFilterType();
		if(type != enFirterType.enIgnore)
		{
			label.text = SystemGlobalText.Instance.GetText(0, GetTypeText(1, (int)type));
		}
	}
	
	public void SortStart(ref SortUnitParameter[] list, GameObject panel, GameObject grid, GameObject prevButton, GameObject nextButton, GameObject pageLabel)
	{
		enCharaSortType type = GetSortType();
		enFirterType filter = GetFilterType();
		m_pageNum = 0;
		// LINQ OrderBy is stable, so sorting by name ascending first leaves equal keys of the
		// chosen sort in name order; ABC sorts skip this because they are already by name.
		if(type != enCharaSortType.enABCSyoJun && type != enCharaSortType.enABCKoJun)
		{
			SortItem(enCharaSortType.enABCSyoJun, ref list, panel);
		}
		SortItem(type, ref list, panel);
		FilterItem(filter, ref list, panel);
		// Filtering must come before Paging, which pages only entries whose isActive the filter
		// has set.
		Paging(ref list, panel, grid, prevButton, nextButton, pageLabel);
		
		grid.GetComponent<UIGrid>().Reposition();
		grid.GetComponent<UIGrid>().repositionNow = true;
		ScrollReseter reseter = panel.GetComponent<ScrollReseter>();
		reseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	public void PageChange(int changePageNum, ref SortUnitParameter[] list, GameObject panel, GameObject grid, GameObject prevButton = null, GameObject nextButton = null, GameObject pageLabel = null)
	{
		// No bounds are checked here; Paging derives the page count but does not clamp m_pageNum.
		m_pageNum+=changePageNum;
		Paging(ref list, panel, grid, prevButton, nextButton, pageLabel);
		grid.GetComponent<UIGrid>().Reposition();
		grid.GetComponent<UIGrid>().repositionNow = true;
		ScrollReseter reseter = panel.GetComponent<ScrollReseter>();
		reseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	public void Paging(ref SortUnitParameter[] list, GameObject panel, GameObject grid, GameObject prevButton, GameObject nextButton, GameObject pageLabel)
	{
		// Page window in counts of active entries: page 2 covers active entries 40 through 59.
		int with = m_pageNum*20;
		int to = (m_pageNum+1)*20;
		int count = 0;
		int actcount = 0;

		// Every existing icon is hidden first; icons reused below are re-enabled by IconCreate,
		// and any left over stay hidden.
		LessonFaceItem[] pageitems = grid.GetComponentsInChildren<LessonFaceItem>();
		foreach(LessonFaceItem item in pageitems)
		{
			item.gameObject.SetActive(false);
		}

		for(int i = 0;i<list.Length;i++)
		{
			SortUnitParameter data = list[i];

			if(!data.isNoData)
			{
				// actcount counts active entries across the whole list, so skipped earlier pages
				// still advance it; no-data rows are never counted or shown.
				bool isPageActive = data.isActive && (actcount>=with && actcount<to);
				if(data.isActive)actcount++;
				if(isPageActive)
				{
					// More icons are instantiated only when the page needs more than the grid
					// already holds, so later pages reuse the same objects.
					if(count>= pageitems.Length)
					{
						GameObject itemObj = Instantiate(m_charaPref, Vector3.zero, Quaternion.identity) as GameObject;
						IconCreate(data, itemObj);
						// Zero-padded names such as item_0007 keep children in order when UIGrid
						// sorts them by name.
						itemObj.name = "item_" + string.Format("{0:0000}", count);
						itemObj.GetComponent<LessonFaceItem>().PageSW(true);

						itemObj.transform.parent = grid.transform;
						itemObj.transform.localScale = Vector3.one;
						count++;
					}
					else
					{
						IconCreate(data, pageitems[count].gameObject);
						pageitems[count].name = "item_" + string.Format("{0:0000}", count);
						pageitems[count].GetComponent<LessonFaceItem>().PageSW(true);

						pageitems[count].transform.parent = grid.transform;
						pageitems[count].transform.localScale = Vector3.one;
						count++;
					}
				}
			}
		}
		AssetBundleCtrl.sInstance.UnloadModelData();
		AssetBundleCtrl.sInstance.UnloadCharaFace();
		int maxPage = 0;
		// Last zero-based page: 45 active entries give (45-1)/20 = 2, so the label reads 01/03;
		// with no active entries it stays 0 and reads 01/01.
		if(actcount>=1)maxPage = (actcount-1)/20+0;
		// Only prevButton is null-checked, so the next button and label are expected whenever it
		// is given.
		if(prevButton != null)
		{
			bool isEn1 = m_pageNum>0;
			bool isEn2 = m_pageNum<maxPage;
			prevButton.GetComponent<UIButton>().isEnabled = isEn1;
			nextButton.GetComponent<UIButton>().isEnabled = isEn2;
			prevButton.GetComponent<UIButton>().UpdateColor(isEn1,true);
			nextButton.GetComponent<UIButton>().UpdateColor(isEn2,true);
			nextButton.GetComponent<UIButtonMessage>().enabled = isEn2;
			prevButton.GetComponent<UIButtonMessage>().enabled = isEn1;
			pageLabel.GetComponent<UILabel>().text = (m_pageNum+1).ToString("D2") + "/" + (maxPage+1).ToString("D2");
		}
	}

	public void GetPrevpageNum()
	{
		// Restores m_pageNum from the value saved by SetPrevpageNum; it returns nothing.
		m_pageNum = m_prevpageNum;
	}

	public void SetPrevpageNum()
	{
		m_prevpageNum = m_pageNum;
	}

	public void ResetpageNum()
	{
		m_prevpageNum = 0;
		m_pageNum = 0;
	}

	public void PageObjInit(GameObject prevButton, GameObject nextButton, GameObject pageLabel)
	{
		// Disables both page buttons and clears the label until Paging sets them again.
		if(prevButton != null)
		{
			prevButton.GetComponent<UIButton>().isEnabled = false;
			nextButton.GetComponent<UIButton>().isEnabled = false;
			prevButton.GetComponent<UIButton>().UpdateColor(false, false);
			nextButton.GetComponent<UIButton>().UpdateColor(false, false);
			nextButton.GetComponent<UIButtonMessage>().enabled = false;
			prevButton.GetComponent<UIButtonMessage>().enabled = false;
			pageLabel.GetComponent<UILabel>().text = string.Empty;
		}
	}

	
	public void SortItem(enCharaSortType type, ref SortUnitParameter[] list, GameObject panel)
	{
		if(m_tutorialMode != TutorialSortMode.None)
		{
			// In tutorial mode the tutorial unit and no-data rows get key 0 and everything else
			// its originalId, so the tutorial unit sorts to the front regardless of the chosen
			// type.
			list = list.OrderBy(t =>{
				if(m_tutorialMode == TutorialSortMode.Base)
				{
					return (t.isNoData || t.Parameter.originalId == m_tutorialBaseId ? 0 : t.Parameter.originalId);
				}
				else if(m_tutorialMode == TutorialSortMode.Partner)
				{
					return (t.isNoData || t.Parameter.originalId == m_tutorialPartnerId ? 0 : t.Parameter.originalId);
				}
				else
				{
					return 0;
				}
			}).ToArray();
			return;
		}

		if(type == enCharaSortType.enIgnore)
		{
			return;
		}

		bool isSyojun = false;
		
		// Types listed here sort ascending; every other type, including the KoJun and Gyaku
		// variants, sorts descending.
		switch(type)
		{
		case enCharaSortType.enABCSyoJun:
		case enCharaSortType.enRareSyoJun:
		case enCharaSortType.enGrowthSyoJun:
		case enCharaSortType.enPerfSyoJun:
		case enCharaSortType.enMentalSyoJun:
		case enCharaSortType.enGetJun:
		case enCharaSortType.enIsyoNameSyojun:
			isSyojun = true;
			break;
		}

		if(!m_forceSortInUnit)
		{
			if(type == enCharaSortType.enABCSyoJun || type == enCharaSortType.enABCKoJun)
			{
				//ABC順
				SortABC(isSyojun, ref list);
			}
			else if(isSyojun)
			{
				// Each type pair reads one field; no-data rows get key 0, so they lead in
				// ascending order and trail in descending order when the field values are
				// positive.
				list = list.OrderBy(t=>
				                    {
					switch(type)
					{
					case enCharaSortType.enGetJun:
					case enCharaSortType.enGetJunGyaku:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					case enCharaSortType.enRareSyoJun:
					case enCharaSortType.enRareKoJun:
						return (t.isNoData ? 0 : t.Parameter.rarity);
					case enCharaSortType.enGrowthSyoJun:
					case enCharaSortType.enGrowthKoJun:
						return (t.isNoData ? 0 : t.Parameter.growth_average);
					case enCharaSortType.enPerfSyoJun:
					case enCharaSortType.enPerfKoJun:
						return (t.isNoData ? 0 : t.Parameter.perf);
					case enCharaSortType.enMentalSyoJun:
					case enCharaSortType.enMentalKoJun:
						return (t.isNoData ? 0 : t.Parameter.ment);
					case enCharaSortType.enIsyoNameSyojun:
					case enCharaSortType.enIsyoNameKojun:
							return (t.isNoData ? 0 : t.Parameter.kind);
					default:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					}

				}).ToArray();
			}
			else
			{
				list = list.OrderByDescending(t=>
				                              {
					switch(type)
					{
					case enCharaSortType.enGetJun:
					case enCharaSortType.enGetJunGyaku:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					case enCharaSortType.enRareSyoJun:
					case enCharaSortType.enRareKoJun:
						return (t.isNoData ? 0 : t.Parameter.rarity);
					case enCharaSortType.enGrowthSyoJun:
					case enCharaSortType.enGrowthKoJun:
						return (t.isNoData ? 0 : t.Parameter.growth_average);
					case enCharaSortType.enPerfSyoJun:
					case enCharaSortType.enPerfKoJun:
						return (t.isNoData ? 0 : t.Parameter.perf);
					case enCharaSortType.enMentalSyoJun:
					case enCharaSortType.enMentalKoJun:
						return (t.isNoData ? 0 : t.Parameter.ment);
					case enCharaSortType.enIsyoNameSyojun:
					case enCharaSortType.enIsyoNameKojun:
						return (t.isNoData ? 0 : t.Parameter.kind);
					default:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					}
				}).ToArray();
			}
		}
		else
		{
			if(type == enCharaSortType.enABCSyoJun || type == enCharaSortType.enABCKoJun)
			{
				//ABC順
				SortABC(isSyojun, ref list);
			}
			else if(isSyojun)
			{
				list = list.OrderBy(t =>
				                    {
					// Primary key groups entries by forced unit number; rows without one and
					// no-data rows share 999, so forced rows with a smaller number come first and
					// the chosen type only orders within each group.
					return (t.isNoData ? cOUT_UNIT_INDEX : (t.isForceSort ? t.forceSortUnitNumber : 999));
				}).ThenBy(t=>{
					switch(type)
					{
					case enCharaSortType.enGetJun:
					case enCharaSortType.enGetJunGyaku:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					case enCharaSortType.enRareSyoJun:
					case enCharaSortType.enRareKoJun:
						return (t.isNoData ? 0 : t.Parameter.rarity);
					case enCharaSortType.enGrowthSyoJun:
					case enCharaSortType.enGrowthKoJun:
						return (t.isNoData ? 0 : t.Parameter.growth_average);
					case enCharaSortType.enPerfSyoJun:
					case enCharaSortType.enPerfKoJun:
						return (t.isNoData ? 0 : t.Parameter.perf);
					case enCharaSortType.enMentalSyoJun:
					case enCharaSortType.enMentalKoJun:
						return (t.isNoData ? 0 : t.Parameter.ment);
					case enCharaSortType.enIsyoNameSyojun:
					case enCharaSortType.enIsyoNameKojun:
						return (t.isNoData ? 0 : t.Parameter.kind);
					default:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					}
				}).ToArray();
			}
			else
			{
				// Same grouping as above; only the secondary key runs descending, the group order
				// stays ascending.
				list = list.OrderBy(t =>
				                    {
					return (t.isNoData ? cOUT_UNIT_INDEX : (t.isForceSort ? t.forceSortUnitNumber : 999));
				}).ThenByDescending(t=>{
					switch(type)
					{
					case enCharaSortType.enGetJun:
					case enCharaSortType.enGetJunGyaku:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					case enCharaSortType.enRareSyoJun:
					case enCharaSortType.enRareKoJun:
						return (t.isNoData ? 0 : t.Parameter.rarity);
					case enCharaSortType.enGrowthSyoJun:
					case enCharaSortType.enGrowthKoJun:
						return (t.isNoData ? 0 : t.Parameter.growth_average);
					case enCharaSortType.enPerfSyoJun:
					case enCharaSortType.enPerfKoJun:
						return (t.isNoData ? 0 : t.Parameter.perf);
					case enCharaSortType.enMentalSyoJun:
					case enCharaSortType.enMentalKoJun:
						return (t.isNoData ? 0 : t.Parameter.ment);
					case enCharaSortType.enIsyoNameSyojun:
					case enCharaSortType.enIsyoNameKojun:
						return (t.isNoData ? 0 : t.Parameter.kind);
					default:
						return (t.isNoData ? 0 : t.Parameter.originalId);
					}
				}).ToArray();
			}
		}
	}

	/// <summary>
	/// Sorts by the unit name from text table 5 keyed by Parameter.id, with no-data rows keyed as
	/// "a"; when m_forceSortInUnit is set the name becomes the secondary key after the forced unit
	/// number.
	/// </summary>
	public void SortABC(bool syojun, ref SortUnitParameter[] list)
	{
		if(!m_forceSortInUnit)
		{

			if(syojun)
			{
				list = list.OrderBy(t=>
				                    {
					return (t.isNoData ? "a" : SystemGlobalText.Instance.GetText(5, t.Parameter.id));
				}).ToArray();
			}
			else
			{
				list = list.OrderByDescending(t=>
				                              {
					return (t.isNoData ? "a" : SystemGlobalText.Instance.GetText(5, t.Parameter.id));
				}).ToArray();
			}
		}
		else
		{
			if(syojun)
			{
				list = list.OrderBy(t=>
				                    {
					return (t.isNoData ? cOUT_UNIT_INDEX : (t.isForceSort ? t.forceSortUnitNumber : 999));
				}).ThenBy(t=>
				                    {
					return (t.isNoData ? "a" : SystemGlobalText.Instance.GetText(5, t.Parameter.id));
				}).ToArray();
			}
			else
			{
				list = list.OrderBy(t=>
				                    {
					return (t.isNoData ? cOUT_UNIT_INDEX : (t.isForceSort ? t.forceSortUnitNumber : 999));
				}).ThenByDescending(t=>
				                    {
					return (t.isNoData ? "a" : SystemGlobalText.Instance.GetText(5, t.Parameter.id));
				}).ToArray();
			}
		}
	}

	//種類でフィルター
	
	public void FilterItem(enFirterType filter, ref SortUnitParameter[] list, GameObject panel)
	{
		// Each filter sets isActive on every data row; no-data rows keep their previous value,
		// which Paging ignores anyway.
		switch(filter)
		{
		case enFirterType.enNone:
			// -1 reaches the filcol<=0 branch of ColorFilter, activating every data row.
			ColorFilter(-1, ref list, panel);
			break;
		case enFirterType.enOnlyRed:
			ColorFilter((int)SystemData.enUnitBasisAttr.cute, ref list, panel);
			break;
		case enFirterType.enOnlyBlue:
			ColorFilter((int)SystemData.enUnitBasisAttr.cool, ref list, panel);
			break;
		case enFirterType.enOnlyGreen:
			ColorFilter((int)SystemData.enUnitBasisAttr.passion, ref list, panel);
			break;
		case enFirterType.enOnlyYellow:
			ColorFilter((int)SystemData.enUnitBasisAttr.all, ref list, panel);
			break;
		case enFirterType.enOnlyPurple:
			ColorFilter((int)SystemData.enUnitBasisAttr.other, ref list, panel);
			break;
		case enFirterType.enOnlyOshimen:
			OshimenFilter(ref list, panel);
			break;
		case enFirterType.enOnlyAzuki:
			AzukiFilter(ref list, panel);
			break;
		case enFirterType.enOnlyRare1:
		case enFirterType.enOnlyRare2:
		case enFirterType.enOnlyRare3:
		case enFirterType.enOnlyRare4:
		case enFirterType.enOnlyRare5:
		case enFirterType.enOnlyRare6:
		case enFirterType.enOnlyRare7:
		case enFirterType.enOnlyRare8:
		case enFirterType.enOnlyRare9:
			// Subtracting 7 turns the enum value into a rarity: an enum value of 8 gives rarity 1,
			// and 16 gives rarity 9.
			RarityFilter(ref list, panel, (int)filter-8+1);
			break;
		case enFirterType.enUnderRare3:
			RarityFilter(ref list, panel, 3, 2);
			break;
		case enFirterType.enOverRare4:
			RarityFilter(ref list, panel, 4, 1);
			break;		
		}
	}
	
	public void ColorFilter(int filcol, ref SortUnitParameter[] list, GameObject panel)
	{
		int count = 0;
		for(int i = 0;i<list.Length;i++)
		{
			if(!list[i].isNoData)
			{
				int attr = list[i].Parameter.attr;
				// Any filcol of zero or below activates every data row regardless of its attr.
				if(filcol == attr || filcol<=0)
				{
					list[i].isActive = true;
					count++;
				}
				else
				{
					list[i].isActive = false;
				}
			}
		}
	}

	public void AzukiFilter(ref SortUnitParameter[] list, GameObject panel)
	{
		int count = 0;
		for(int i = 0;i<list.Length;i++)
		{
			if(!list[i].isNoData)
			{
				// Rows whose kind is one of these four values are deactivated; every other data
				// row is activated.
				switch(list[i].Parameter.kind)
				{
				case 28:
				case 428:
				case 828:
				case 928:
					list[i].isActive = false;
					continue;
				default:
					break;
				}
				list[i].isActive = true;
				count++;
			}
		}
	}
	
	public void OshimenFilter(ref SortUnitParameter[] list, GameObject panel)
	{
		int count = 0;
		for(int i = 0;i<list.Length;i++)
		{
			if(!list[i].isNoData)
			{
				// Only the row whose Parameter.id equals the stored id stays active, so at most
				// the rows sharing that id remain.
				int fillev = GameStateManager.g_oshimenId;
				int lev = list[i].Parameter.id;
				if(fillev == lev)
				{
					list[i].isActive = true;
					count++;
				}
				else
				{
					list[i].isActive = false;
				}
			}
		}
	}
	
	public void RarityFilter(ref SortUnitParameter[] list, GameObject panel, int border, int type = 0)
	{
		int count = 0;
		bool isActive = false;
		for(int i = 0;i<list.Length;i++)
		{
			if(!list[i].isNoData)
			{
				int lev = list[i].Parameter.rarity;
				isActive = false;
				// type 0 keeps rarity equal to border, 1 keeps at or above, 2 keeps at or below;
				// any other type deactivates every data row.
				switch(type)
				{
				case 0:
					if(lev == border)isActive =true;
					break;
				case 1:
					if(lev>=border)isActive =true;
					break;
				case 2:
					if(lev<=border)isActive =true;
					break;
				}
				if(isActive)
				{
					list[i].isActive = true;
					count++;
				}
				else
				{
					list[i].isActive = false;
				}
			}
		}
	}
	
	//アイコンのプレハブを持つ
	public void SetIconPrefab(GameObject prefab, GameObject manager, UIDraggablePanel draggablePanel)
	{
		// Must be called before Paging, which instantiates m_charaPref and passes m_Manager and
		// m_draggablePanel to each icon.
		m_charaPref = prefab;
		m_Manager = manager;
		m_draggablePanel = draggablePanel;
	}

	//アイコン作成
	public void IconCreate(SortUnitParameter parameter, GameObject obj)
	{

		// Re-enabling here is what shows an icon that Paging hid at the start of the pass.
		obj.SetActive(true);
		LessonFaceItem item = obj.GetComponent<LessonFaceItem>();
		item.CreateFaceItem(m_Manager, parameter.Parameter, m_draggablePanel);
		bool isUnderIcon = false;
		switch(m_sceneType)
		{
		case SortSceneType.eByeChara:
			item.SetHeartTicket(parameter.heart, parameter.ticket);
			// The icon's state is switched when the entry's originalId appears anywhere in
			// m_unitIndex.
			for(int i=0;i<m_unitIndex.Length;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isUnderIcon = true;
				}
			}
			item.ChangeState(isUnderIcon);
			break;
		case SortSceneType.eLesson:
			item.SetExpDisp();
			// Entries whose growth_average has reached 100 are grayed out.
			if(parameter.Parameter.growth_average>=100)
			{
				item.SetGrayTexture();
			}
			for(int i=0;i<m_unitIndex.Length;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isUnderIcon = true;
				}
			}
			item.ChangeState(isUnderIcon);
			// During the base tutorial every other entry is grayed and made untouchable, and only
			// the tutorial unit gets the lead circle.
			if(m_tutorialMode == TutorialSortMode.Base && m_tutorialBaseId!=-1)
			{
				if(parameter.Parameter.originalId != m_tutorialBaseId)
				{
					item.SetGrayTexture();
					item.SetNoTouch(true);
					item.SetLeadTutorialCircle(false);
				}
				else if(parameter.Parameter.originalId == m_tutorialBaseId)
				{
					item.SetLeadTutorialCircle(true);
					item.SetNoTouch(false);
				}
			}
			break;
		case SortSceneType.eLessonSP:
			item.SetExpDisp();
			for(int i=0;i<m_unitIndex.Length;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isUnderIcon = true;
				}
			}
			item.ChangeState(isUnderIcon);
			if(m_tutorialMode == TutorialSortMode.Base && m_tutorialBaseId!=-1)
			{
				if(parameter.Parameter.originalId != m_tutorialBaseId)
				{
					item.SetGrayTexture();
					item.SetNoTouch(true);
					item.SetLeadTutorialCircle(false);
				}
				else if(parameter.Parameter.originalId == m_tutorialBaseId)
				{
					item.SetLeadTutorialCircle(true);
					item.SetNoTouch(false);
				}
			}
			break;
		case SortSceneType.eLessonSkill:
			item.SetExpDisp();
			for(int i=0;i<m_unitIndex.Length;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isUnderIcon = true;
				}
			}
			item.ChangeState(isUnderIcon);
			break;
		case SortSceneType.eLessonPartner:
			item.AddPlus();
			// Locked entries and entries already in a unit are grayed out here.
			if(parameter.Parameter.isLock || parameter.Parameter.isUnit)
			{
				item.SetGrayTexture();
			}
			for(int i=0;i<m_unitIndex.Length;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isUnderIcon = true;
				}
			}
			item.ChangeState(isUnderIcon);
			// Same tutorial highlighting as the lesson scenes, but keyed on the partner id and
			// partner mode.
			if(m_tutorialMode == TutorialSortMode.Partner && m_tutorialPartnerId!=-1)
			{
				if(parameter.Parameter.originalId != m_tutorialPartnerId)
				{
					item.SetGrayTexture();
					item.SetNoTouch(true);
					item.SetLeadTutorialCircle(false);
				}
				else if(parameter.Parameter.originalId == m_tutorialPartnerId)
				{
					item.SetLeadTutorialCircle(true);
					item.SetNoTouch(false);
				}
			}
			break;
		case SortSceneType.eUnit:
		{				
			item.OffNew();
			item.SetLiveEventData(m_liveBonusData);
			// Selection, lead circle and touch state are reset first because reused icons keep
			// settings from the entry they showed before.
			item.UnSelectUnit();
			bool isSelectUnit = false;
			// Fixed count of five slots, so m_unitIndex and m_selectUnit each need at least five
			// entries or this throws IndexOutOfRangeException.
			for(int i=0;i<5;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isSelectUnit = true;
				}
				if(parameter.Parameter.originalId == m_selectUnit[i])
				{
					item.SelectUnit(i);
				}
			}
			item.SetInUnitIcon(isSelectUnit);
			item.SetLeadTutorialCircle(false);
			item.SetNoTouch(false);

			if(m_tutorialMode == TutorialSortMode.Base && m_tutorialBaseId!=-1)
			{
				if(parameter.Parameter.originalId != m_tutorialBaseId)
				{
					item.SetGrayTexture();
					item.SetNoTouch(true);
					item.SetLeadTutorialCircle(false);
				}
				else if(parameter.Parameter.originalId == m_tutorialBaseId)
				{
					item.SetLeadTutorialCircle(true);
					item.SetNoTouch(false);
				}
			}
		}
		break;
		case SortSceneType.eHogo:
			for(int i=0;i<m_unitIndex.Length;++i)
			{
				if(parameter.Parameter.originalId == m_unitIndex[i])
				{
					isUnderIcon = true;
				}
			}
			item.ChangeState(isUnderIcon);
			// The same in-unit flag drives both the icon state and the lock display.
			item.RevarseLock(isUnderIcon);
			break;
		}
	}
}
