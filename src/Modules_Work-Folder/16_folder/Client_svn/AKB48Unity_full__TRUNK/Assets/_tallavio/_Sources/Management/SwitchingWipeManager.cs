/*
 * Plays the group-switch wipe and reskins the global navigation. Start shows the top and bottom
 * wipe halves for the selected group, and Update then closes them with PlayInAnimation and waits
 * until both report isAnimationEnd. It then swaps the menu button, navigation background and top
 * background sprites to the selected group's names. Finally it opens the halves with
 * PlayOutAnimation and waits again. Update depends on the wipe objects assigned in Start, which
 * Unity calls before the first Update.
 */
using UnityEngine;

public class SwitchingWipeManager : MonoBehaviour{
	//input menu button
	public GameObject[] m_menuButton;
	public GameObject m_backGroudImage;
	public GameObject m_commonTopUI;

	private GameObject m_topWipe;
	private GameObject m_bottomWipe;
	/// <summary>
	/// Current wipe step, advanced only by Update.
	/// </summary>
	private WIPE_ANIM_STEP m_wipeStep;

	/// <summary>
	/// Child names under Camera/Anchor/Panel, indexed by WipeType; only the AKB and SKE top and
	/// bottom entries exist.
	/// </summary>
	private static readonly string[] cWipePanelName = new string[]{
		"Sprite (wipe_akb_00)",
		"Sprite (wipe_akb_01)",
		"Sprite (wipe_ske_00)",
		"Sprite (wipe_ske_01)"
	};

	//====2014year new nowLoading UI Change	
	private static readonly string[] cCommonTopBG = new string[]{
		"common_top_BG_01",
		"ske_common_top_BG_01",
	};

	//ToolBarButton
	private static readonly string[] cGnavButtonHeart = new string[]{
		"common_gnav_btn_heart",
		"ske_common_gnav_btn_heart",
	};
	/// <summary>
	/// Like the arrays above, each navigation sprite table has two entries indexed by GroupType: 0
	/// for AKB and 1 for SKE.
	/// </summary>
	private static readonly string[] cGnavButtonSelneza = new string[]{
		"common_gnav_btn_selneza",
		"ske_common_gnav_btn_selneza",
	};
	private static readonly string[] cGnavButtonLesson = new string[]{
		"common_gnav_btn_lesson",
		"ske_common_gnav_btn_lesson",
	};
	private static readonly string[] cGnavButtonMember = new string[]{
		"common_gnav_btn_member",
		"ske_common_gnav_btn_member",
	};
	private static readonly string[] cGnavButtonOpen = new string[]{
		"common_gnav_btn_open",
		"ske_common_gnav_btn_open",
	};
	private static readonly string[] cGnavButtonLive = new string[]{
		"common_gnav_btn_live",
		"ske_common_gnav_btn_live",
	};
	private static readonly string[] cCommonGnavBG = new string[]{
		"common_gnav_BG_01",
		"ske_common_gnav_BG_01",
	};

	//switch group
	private enum GroupType{
		eGroupAKBUI = 0,
		eGroupSKEUI,
		eGroupNMBUI,
		eGroupHKTUI,
		eGroupMax
	}
	/// <summary>
	/// Positions in m_menuButton; eMenuMax is the count, five.
	/// </summary>
	private enum MenuButtonGroup{
		eMenuLive = 0,
		eMenuMember,
		eMenuLesson,
		eMenuSelneza,
		eMenuHeart,
		eMenuMax
	}

	/// <summary>
	/// Indexes cWipePanelName, which has names only for the first four values.
	/// </summary>
	private enum WipeType{
		eTypeAKBTop = 0,
		eTypeAKBBottom,
		eTypeSKETop,
		eTypeSKEBottom,
		eTypeNMBTop,
		eTypeNMBBottom,
		eTypeHKTTop,
		eTypeHKTBottom,
		eTypeMax
	}

	private void Start()
	{
		// ChangeGroupBg reads the same global group again once the wipe has closed.
		InitWipeAnimation(GameStateManager.g_selectedGroup);
	}

	private void InitWipeAnimation(SELECTED_GROUP group)
	{
		// Transform.Find returns null for a missing path, so each named child must exist in this
		// hierarchy.
		var objectPanel = transform.Find("Camera/Anchor/Panel").gameObject;
		var topAkbStart = objectPanel.transform.Find(cWipePanelName[(int)WipeType.eTypeAKBTop]).gameObject;
		var bottomAkbStart = objectPanel.transform.Find(cWipePanelName[(int)WipeType.eTypeAKBBottom]).gameObject;
		var topSkeStart = objectPanel.transform.Find(cWipePanelName[(int)WipeType.eTypeSKETop]).gameObject;
		var bottomSkeStart = objectPanel.transform.Find(cWipePanelName[(int)WipeType.eTypeSKEBottom]).gameObject;
		
		// NMB, HKT and any other group fall to default and use the AKB wipe.
		switch (group)
		{
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			{
				topAkbStart.SetActive(true);
				bottomAkbStart.SetActive(true);
				m_wipeObjectBottom = bottomAkbStart;
				m_wipeObjectTop = topAkbStart;
			}
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			{
				topSkeStart.SetActive(true);
				bottomSkeStart.SetActive(true);
				m_wipeObjectBottom = bottomSkeStart;
				m_wipeObjectTop = topSkeStart;
			}
			break;
		default:
			{
				topAkbStart.SetActive(true);
				bottomAkbStart.SetActive(true);
				m_wipeObjectBottom = bottomAkbStart;
				m_wipeObjectTop = topAkbStart;
			}
			break;
		}


	}

	//wipeAnime更新
	private void Update(){
		// Close, swap, open: each waiting step advances only once both halves have finished.
		switch(m_wipeStep){
		//animation start
		case WIPE_ANIM_STEP.WIPE_ANIM_STEP_INIT:
			// Both halves start closing in the same frame, and the next step waits for both.
			m_wipeObjectTop.GetComponent<AnimationController>().PlayInAnimation();
			m_wipeObjectBottom.GetComponent<AnimationController>().PlayInAnimation();
			m_wipeStep = WIPE_ANIM_STEP.WIPE_ANIM_STEP_CLOSING;
			break;
		//animation end
		case WIPE_ANIM_STEP.WIPE_ANIM_STEP_CLOSING:
			if(IsAnimPlayed()){
				m_wipeStep = WIPE_ANIM_STEP.WIPE_ANIM_STEP_CLOSED;
			}
			break;
		case WIPE_ANIM_STEP.WIPE_ANIM_STEP_CLOSED:
			// ChangeGroupBg returns true, so the sprites are swapped and the opening starts in the
			// same frame the closed state is seen.
			if(ChangeGroupBg()){
				m_wipeObjectTop.GetComponent<AnimationController>().PlayOutAnimation();
				m_wipeObjectBottom.GetComponent<AnimationController>().PlayOutAnimation();
				m_wipeStep = WIPE_ANIM_STEP.WIPE_ANIM_STEP_OPENING;
			}
			break;
		case WIPE_ANIM_STEP.WIPE_ANIM_STEP_OPENING:
			if(IsAnimPlayed()){
				m_wipeStep = WIPE_ANIM_STEP.WIPE_ANIM_STEP_OPENED;
			}
			break;
		// Nothing here leaves OPENED, so the sequence plays once.
		case WIPE_ANIM_STEP.WIPE_ANIM_STEP_OPENED:
			break;
		}
	}

	//group別更新
	private bool ChangeGroupBg(){
		// The group is read again here, so a change after Start affects the sprites but not which
		// wipe plays.
		switch(GameStateManager.g_selectedGroup)
		{
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			m_menuButton[(int)MenuButtonGroup.eMenuLive].GetComponent<UISprite>().spriteName = cGnavButtonLive[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuMember].GetComponent<UISprite>().spriteName = cGnavButtonMember[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuLesson].GetComponent<UISprite>().spriteName = cGnavButtonLesson[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuHeart].GetComponent<UISprite>().spriteName = cGnavButtonHeart[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuSelneza].GetComponent<UISprite>().spriteName = cGnavButtonSelneza[(int)GroupType.eGroupAKBUI];

			m_backGroudImage.GetComponent<UISprite>().spriteName = cCommonGnavBG[(int)GroupType.eGroupAKBUI];
			m_commonTopUI.GetComponent<UISprite>().spriteName = cCommonTopBG[(int)GroupType.eGroupAKBUI];
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			m_menuButton[(int)MenuButtonGroup.eMenuLive].GetComponent<UISprite>().spriteName = cGnavButtonLive[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuMember].GetComponent<UISprite>().spriteName = cGnavButtonMember[(int)GroupType.eGroupSKEUI];
			m_menuButton[(int)MenuButtonGroup.eMenuLesson].GetComponent<UISprite>().spriteName = cGnavButtonLesson[(int)GroupType.eGroupSKEUI];
			m_menuButton[(int)MenuButtonGroup.eMenuHeart].GetComponent<UISprite>().spriteName = cGnavButtonHeart[(int)GroupType.eGroupSKEUI];
			m_menuButton[(int)MenuButtonGroup.eMenuSelneza].GetComponent<UISprite>().spriteName = cGnavButtonSelneza[(int)GroupType.eGroupSKEUI];

			m_backGroudImage.GetComponent<UISprite>().spriteName = cCommonGnavBG[(int)GroupType.eGroupSKEUI];
			m_commonTopUI.GetComponent<UISprite>().spriteName = cCommonTopBG[(int)GroupType.eGroupSKEUI];
			break;
		// NMB and HKT jump to default and get the AKB sprites.
		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			goto default;
			m_menuButton[(int)MenuButtonGroup.eMenuLive].GetComponent<UISprite>().spriteName = cGnavButtonLive[(int)GroupType.eGroupNMBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuMember].GetComponent<UISprite>().spriteName = cGnavButtonMember[(int)GroupType.eGroupNMBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuLesson].GetComponent<UISprite>().spriteName = cGnavButtonLesson[(int)GroupType.eGroupNMBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuHeart].GetComponent<UISprite>().spriteName = cGnavButtonHeart[(int)GroupType.eGroupNMBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuSelneza].GetComponent<UISprite>().spriteName = cGnavButtonSelneza[(int)GroupType.eGroupNMBUI];

			m_backGroudImage.GetComponent<UISprite>().spriteName = cCommonGnavBG[(int)GroupType.eGroupNMBUI];
			m_commonTopUI.GetComponent<UISprite>().spriteName = cCommonTopBG[(int)GroupType.eGroupNMBUI];
			break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			goto default;
			m_menuButton[(int)MenuButtonGroup.eMenuLive].GetComponent<UISprite>().spriteName = cGnavButtonLive[(int)GroupType.eGroupHKTUI];
			m_menuButton[(int)MenuButtonGroup.eMenuMember].GetComponent<UISprite>().spriteName = cGnavButtonMember[(int)GroupType.eGroupHKTUI];
			m_menuButton[(int)MenuButtonGroup.eMenuLesson].GetComponent<UISprite>().spriteName = cGnavButtonLesson[(int)GroupType.eGroupHKTUI];
			m_menuButton[(int)MenuButtonGroup.eMenuHeart].GetComponent<UISprite>().spriteName = cGnavButtonHeart[(int)GroupType.eGroupHKTUI];
			m_menuButton[(int)MenuButtonGroup.eMenuSelneza].GetComponent<UISprite>().spriteName = cGnavButtonSelneza[(int)GroupType.eGroupHKTUI];

			m_backGroudImage.GetComponent<UISprite>().spriteName = cCommonGnavBG[(int)GroupType.eGroupHKTUI];
			m_commonTopUI.GetComponent<UISprite>().spriteName = cCommonTopBG[(int)GroupType.eGroupHKTUI];
			break;
		default:
			m_menuButton[(int)MenuButtonGroup.eMenuLive].GetComponent<UISprite>().spriteName = cGnavButtonLive[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuMember].GetComponent<UISprite>().spriteName = cGnavButtonMember[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuLesson].GetComponent<UISprite>().spriteName = cGnavButtonLesson[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuHeart].GetComponent<UISprite>().spriteName = cGnavButtonHeart[(int)GroupType.eGroupAKBUI];
			m_menuButton[(int)MenuButtonGroup.eMenuSelneza].GetComponent<UISprite>().spriteName = cGnavButtonSelneza[(int)GroupType.eGroupAKBUI];

			m_backGroudImage.GetComponent<UISprite>().spriteName = cCommonGnavBG[(int)GroupType.eGroupAKBUI];
			m_commonTopUI.GetComponent<UISprite>().spriteName = cCommonTopBG[(int)GroupType.eGroupAKBUI];

			break;
		}

		return true;
	}

	/// <summary>
	/// True only when both halves report isAnimationEnd, so the slower half decides when the step
	/// advances.
	/// </summary>
	private bool IsAnimPlayed()
	{
		if(m_wipeObjectTop.GetComponent<AnimationController>().isAnimationEnd
		   && m_wipeObjectBottom.GetComponent<AnimationController>().isAnimationEnd)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Hides both wipe halves and returns true.
	/// </summary>
	private bool CloseSwitchingWipe()
	{
		m_wipeObjectTop.SetActive(false);
		m_wipeObjectBottom.SetActive(false);

		return true;
	}

	private WIPE_ANIM_STEP GetWipeState()
	{
		return m_wipeStep;
	}

	/// <summary>
	/// InitWipeAnimation sets these to the active group's halves, and every Update step and
	/// IsAnimPlayed dereference them.
	/// </summary>
	private GameObject m_wipeObjectBottom;
	private GameObject m_wipeObjectTop;
}
