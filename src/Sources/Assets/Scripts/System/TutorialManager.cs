/*
 * Builds and shows the tutorial popups. Init fills one page array of text, and for some steps one
 * of image paths, for each tutorial step, taking text ids and image set numbers from
 * GameStateManager.g_selectedGroup. StartTutorial picks the arrays for one eTUTORIAL_STEP and adds
 * a member photo and name per page where the step has a speaker. It then opens a PopUpManager
 * popup of the matching type and pushes the label, image, name and button data into it. Init must
 * run after the group is chosen and before StartTutorial, because until then every array holds
 * only its one-element initial value. Steps that format text with the user name, the GROUP_EVENT
 * substitution and SetCenterName write into these shared arrays, so the change lasts until Init
 * rebuilds them.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour that keeps one copy alive across scene loads. It is reached through the static
/// Instance property. It holds no page data of its own until Init is called, and it talks to
/// PopUpManager, SystemGlobalText, DataBase and GameStateManager through their static members.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public GameObject m_tutorialArrow;
	/// <summary>
	/// Reassigned to the scene object named "HomeMenuManager" by the HOME_2, SELNEZA, LP, RETURN
	/// and MAIL steps. The last such step wins, so any value set in the inspector is overwritten
	/// the first time one of them runs.
	/// </summary>
	public GameObject m_themeCursorObj;
	/// <summary>
	/// Copy of GameStateManager.g_tutorial, taken at the start of every StartTutorial call. It is
	/// not read anywhere in this class, so it only shows the tutorial value as of the last popup.
	/// </summary>
	public int state;
	
	// チュートリアルテキスト
	private string[] TUTORIAL_TEXT_APP_DESCRIPTION = 			{"TUTORIAL_TEXT_APP_DESCRIPTION"};
	/// <summary>
	/// Each array is the list of pages for one tutorial step, one string per page, shown in index
	/// order by PopUpManager.ChangeLabel. Init reassigns every one of them. The group-specific ones
	/// are reassigned only when g_selectedGroup is one of the four handled groups; otherwise they
	/// keep these one-element initial values.
	/// </summary>
	private string[] TUTORIAL_TEXT_FAVORITE = 					{"FAVORITE"};
	private string[] TUTORIAL_TEXT_SELNEZA_END = 					{"FAVORITE"};
	private string[] TUTORIAL_TEXT_HOME = 						{"HOME"};
	private string[] TUTORIAL_TEXT_HOME_2 = 					{"HOME_2"};
	private string[] TUTORIAL_TEXT_MAIL = 						{"MAIL"};
	private string[] TUTORIAL_TEXT_SELECT = 					{"SELECT"};
	private string[] TUTORIAL_TEXT_LIVE_START = 				{"LIVE_START"};
	private string[] TUTORIAL_TEXT_LIVE_SCORE = 				{"LIVE_SCORE"};
	private string[] TUTORIAL_TEXT_LIVE_ICON = 					{"LIVE_ICON"};
	private string[] TUTORIAL_TEXT_LIVE_LIVE_START = 			{"LIVE_LIVE_START"};
	private string[] TUTORIAL_TEXT_LIVE_MENTAL = 				{"LIVE_MENTAL"};
	private string[] TUTORIAL_TEXT_LIVE_END = 					{"LIVE_END"};
	private string[] TUTORIAL_TEXT_LIVE_ETC = 					{"LIVE_ETC"};
	/// <summary>
	/// The TUTORIAL_IMAGE_ arrays hold image paths from DataBase.GetTutorialImage. Where
	/// StartTutorial pairs one with a text array, Init builds both with the same length, so page i
	/// of the text shows image i. For example, LIVE_ETC has 11 texts and 11 images.
	/// </summary>
	private string[] TUTORIAL_IMAGE_LIVE_ETC = 					{"LIVE_ETC"};
	private string[] TUTORIAL_TEXT_LIVE = 						{"LIVE"};
	private string[] TUTORIAL_TEXT_LIVE_TOUCH = 				{"LIVE_TOUCH"};
	private string[] TUTORIAL_IMAGE_LIVE_TOUCH = 				{"LIVE_TOUCH"};
	private string[] TUTORIAL_TEXT_LIVE_SKILL = 				{"LIVE_SKILL"};
	private string[] TUTORIAL_TEXT_LIVE_STAR = 					{"LIVE_STAR"};
	private string[] TUTORIAL_TEXT_RESULT = 					{"RESULT"};
	private string[] TUTORIAL_TEXT_RESULT_RANK = 				{"RESULT"};
	private string[] TUTORIAL_TEXT_RESULT_SCORE = 				{"RESULT"};
	private string[] TUTORIAL_TEXT_LP = 						{"LP"};
	private string[] TUTORIAL_TEXT_RETURN = 					{"RETURN"};
	private string[] TUTORIAL_TEXT_THEME = 						{"THEME"};
	private string[] TUTORIAL_SIMPLIFY_LIVE_TRAINING_HOME =		{"TRAINING"};
	private string[] TUTORIAL_SIMPLIFY_LIVE_TRAINING1 = 		{"TRAINING"};
	private string[] TUTORIAL_SIMPLIFY_LIVE_TRAINING2 = 		{"TRAINING"};
	private string[] TUTORIAL_SIMPLIFY_LIVE_TRAINING3 = 		{"TRAINING"};
	private string[] TUTORIAL_SIMPLIFY_LIVE_TRAINING4 = 		{"TRAINING"};
	private string[] TUTORIAL_TEXT_SELNEZA = 						{"SELNEZA"};
	private string[] TUTORIAL_TEXT_N_LESSON = 					{"LESSON"};
	private string[] TUTORIAL_TEXT_N_LESSON_END = 				{"LESSON"};
	private string[] TUTORIAL_IMAGE_N_LESSON =  				{"LESSON"};
	private string[] TUTORIAL_TEXT_S_LESSON_FRONT = 			{"LESSON"};
	private string[] TUTORIAL_TEXT_S_LESSON = 					{"LESSON"};
	private string[] TUTORIAL_TEXT_S_LESSON_END = 				{"LESSON"};
	private string[] TUTORIAL_IMAGE_S_LESSON =  				{"LESSON"};
	private string[] TUTORIAL_TEXT_SKILL_LESSON =				{"LESSON"};
	private string[] TUTORIAL_IMAGE_SKILL_LESSON =  			{"LESSON"};
	private string[] TUTORIAL_TEXT_UNIT_FRONT = 				{"UNIT"};
	private string[] TUTORIAL_TEXT_UNIT = 						{"UNIT"};
	private string[] TUTORIAL_TEXT_UNIT_OTHER_SELECT = 			{"UNIT"};
	private string[] TUTORIAL_TEXT_UNIT_END = 					{"UNIT"};
	private string[] TUTORIAL_IMAGE_UNIT =  					{"UNIT"};
	private string[] TUTORIAL_TEXT_STAGE = 						{"STAGE"};
	private string[] TUTORIAL_IMAGE_STAGE =  					{"STAGE"};
	private string[] TUTORIAL_TEXT_JANKEN = 					{"JANKEN"};
	private string[] TUTORIAL_IMAGE_JANKEN =  					{"JANKEN"};
	private string[] TUTORIAL_TEXT_DASSFRONT = 					{"TUTORIAL_TEXT_DASSFRONT"};
	private string[] TUTORIAL_IMAGE_DASSFRONT =  				{"TUTORIAL_TEXT_DASSFRONT"};
	private string[] TUTORIAL_TEXT_TICKET = 					{"TICKET"};
	private string[] TUTORIAL_IMAGE_TICKET =  					{"TICKET"};
	private string[] TUTORIAL_TEXT_OWAKARE = 					{"OWAKARE"};
	private string[] TUTORIAL_IMAGE_OWAKARE =  					{"OWAKARE"};
	private string[] TUTORIAL_TEXT_INIT_INPUT = 				{"INIT_INPUT"};
	private string[] TUTORIAL_TEXT_NAME_CONFIRM = 				{"CONFIRM"};
	private string[] TUTORIAL_TEXT_CHOICEMEMBER = 				{"CHOICEMEMBER"};
	private string[] TUTORIAL_TEXT_MEMBERCONFIRM = 				{"CHOICEMEMBER"};
	private string[] TUTORIAL_TEXT_EVENTRANKING = 				{"EVENT_RANKING"};
	private string[] TUTORIAL_IMAGE_EVENTRANKING =  			{"EVENT_RANKING"};
	private string[] TUTORIAL_TEXT_LIVEBONUS = 					{"LIVEBONUS"};
	private string[] TUTORIAL_IMAGE_LIVEBONUS =  				{"LIVEBONUS"};
	private string[] TUTORIAL_TEXT_SHINMITU = 					{"SHINMITU"};
	private string[] TUTORIAL_IMAGE_SHINMITU =  				{"SHINMITU"};
	private string[] TUTORIAL_TEXT_GROUP_EVENT = 				{"GROUP_EVENT"};
	private string[] TUTORIAL_IMAGE_GROUP_EVENT =  				{"GROUP_EVENT"};
	private string[] TUTORIAL_TEXT_GROUP_SELECT = 				{"GROUP_SELECT"};
	private string[] TUTORIAL_TEXT_GROUP_CHANGE = 				{"GROUP_CHANGE"};
	private string[] TUTORIAL_IMAGE_GROUP_CHANGE =  			{"GROUP_CHANGE"};
	private string[] TUTORIAL_TEXT_WELCOME_PRIDELOR = 				{"WELCOME_PRIDELOR"};
	private string[] TUTORIAL_TEXT_WELCOME_ALBETOR = 				{"WELCOME_ALBETOR"};
	private string[] TUTORIAL_TEXT_WELCOME_TELREVIO = 				{"WELCOME_TELREVIO"};
	private string[] TUTORIAL_TEXT_WELCOME_TELNORA = 				{"WELCOME_TELNORA"};
	private string[] TUTORIAL_TEXT_SKIP_FAVORITE_BEFORE = 		{"FAVORITE"};
	private string[] TUTORIAL_TEXT_SKIP_NAME_CONFIRM = 			{"CONFIRM"};

	/// <summary>
	/// Set to true by StartTutorial the first time a type-11 popup is opened with popup == false.
	/// Nothing in this class sets it back to false, so from then on Update runs its background
	/// check every frame.
	/// </summary>
	private bool createPopupBG = false;

	/// <summary>
	/// Filled lazily by the Instance getter, not by Awake. Once set it is not cleared here, so
	/// after the object is destroyed it keeps a reference that Unity's overloaded == treats as
	/// null. The next Instance call then searches again.
	/// </summary>
	protected static TutorialManager instance;

	// get Instance
	public static TutorialManager Instance
	{
	    // Uses the cached object when there is one. Otherwise it does a scene-wide
	    // FindObjectOfType, which returns null when no TutorialManager is loaded. Callers such as
	    // this class's own methods would then fail on the null.
	    get
	    {
	        // Unity's == on a destroyed UnityEngine.Object returns true against null. A destroyed
	        // cached instance therefore triggers a fresh search rather than being returned.
	        if ( instance ==	 null )
	        {
	             //TutorialManagerを検索
	            instance = (TutorialManager)FindObjectOfType( typeof( TutorialManager ) );
	        }
	        return instance;
	    }
	}
	void Awake() {
		// Counts every object tagged "TutorialManager", including this one. The check only works
		// if the prefab carries that tag; an untagged copy sees a count of 0 and is always kept.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("TutorialManager");
		// With two or more tagged objects, the one now waking up is removed. An instance that
		// survived an earlier scene load has already passed Awake, so it stays, and the copy
		// placed in the newly loaded scene is the one destroyed.
		if (objs.Length > 1) {
			Destroy(this.gameObject);
		} else {
			// Marks the only copy to survive scene changes, so the arrays built by Init stay valid
			// across scenes until Init is called again.
			DontDestroyOnLoad(this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Rebuilds every page array from the current group and the text and image tables. Call it
	/// again after the group or language data changes. It also undoes any in-place edits from
	/// StartTutorial or SetCenterName, because each array is replaced with a new one. If
	/// g_selectedGroup is none of the four groups, the group-specific arrays are left as they were
	/// and groupOffset stays 0.
	/// </summary>
	public void Init()
	{
		// チュートリアルテキストを初期化
		// 各選抜ごとのやり方を表示
		if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
			// Each group has its own block of text ids in table 24, and the four branches build
			// arrays of the same length. HOME always has 4 pages, HOME_2 has 2 and SELNEZA has 5.
			// StartTutorial then shows the same number of pages whichever group is active.
			TUTORIAL_TEXT_HOME = new string[]{	SystemGlobalText.Instance.GetText( 24, 34 ), 
												SystemGlobalText.Instance.GetText( 24, 35 ), 
												SystemGlobalText.Instance.GetText( 24, 36 ), 
												SystemGlobalText.Instance.GetText( 24, 44 )}; 
			// HOME_2's last page per group is 100, 192, 258 or 309. The ids are not a fixed offset
			// from HOME's ids, so each group's list has to be kept by hand when text is added.
			TUTORIAL_TEXT_HOME_2 = new string[]{SystemGlobalText.Instance.GetText( 24, 42 ), 
												SystemGlobalText.Instance.GetText( 24, 100 )};
			// The last SELNEZA page per group (43, 185, 251, 302) comes from the same id range as
			// that group's HOME pages, not from the consecutive run before it.
			TUTORIAL_TEXT_SELNEZA = new string[]{	SystemGlobalText.Instance.GetText( 24, 127 ), 
												SystemGlobalText.Instance.GetText( 24, 128 ), 
												SystemGlobalText.Instance.GetText( 24, 129 ), 
												SystemGlobalText.Instance.GetText( 24, 130 ), 
												SystemGlobalText.Instance.GetText( 24, 43 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
			TUTORIAL_TEXT_HOME = new string[]{	SystemGlobalText.Instance.GetText( 24, 176 ), 
												SystemGlobalText.Instance.GetText( 24, 177 ), 
												SystemGlobalText.Instance.GetText( 24, 178 ), 
												SystemGlobalText.Instance.GetText( 24, 186 )}; 
			TUTORIAL_TEXT_HOME_2 = new string[]{SystemGlobalText.Instance.GetText( 24, 184 ), 
												SystemGlobalText.Instance.GetText( 24, 192 )};
			TUTORIAL_TEXT_SELNEZA = new string[]{	SystemGlobalText.Instance.GetText( 24, 194 ), 
												SystemGlobalText.Instance.GetText( 24, 195 ), 
												SystemGlobalText.Instance.GetText( 24, 196 ), 
												SystemGlobalText.Instance.GetText( 24, 197 ), 
												SystemGlobalText.Instance.GetText( 24, 185 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
			TUTORIAL_TEXT_HOME = new string[]{	SystemGlobalText.Instance.GetText( 24, 242 ), 
												SystemGlobalText.Instance.GetText( 24, 243 ), 
												SystemGlobalText.Instance.GetText( 24, 244 ), 
												SystemGlobalText.Instance.GetText( 24, 252 )}; 
			TUTORIAL_TEXT_HOME_2 = new string[]{SystemGlobalText.Instance.GetText( 24, 250 ), 
												SystemGlobalText.Instance.GetText( 24, 258 )};
			TUTORIAL_TEXT_SELNEZA = new string[]{	SystemGlobalText.Instance.GetText( 24, 260 ), 
												SystemGlobalText.Instance.GetText( 24, 261 ), 
												SystemGlobalText.Instance.GetText( 24, 262 ), 
												SystemGlobalText.Instance.GetText( 24, 263 ), 
												SystemGlobalText.Instance.GetText( 24, 251 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
			TUTORIAL_TEXT_HOME = new string[]{	SystemGlobalText.Instance.GetText( 24, 293 ), 
												SystemGlobalText.Instance.GetText( 24, 294 ), 
												SystemGlobalText.Instance.GetText( 24, 295 ), 
												SystemGlobalText.Instance.GetText( 24, 303 )}; 
			TUTORIAL_TEXT_HOME_2 = new string[]{SystemGlobalText.Instance.GetText( 24, 301 ), 
												SystemGlobalText.Instance.GetText( 24, 309 )};
			TUTORIAL_TEXT_SELNEZA = new string[]{	SystemGlobalText.Instance.GetText( 24, 311 ), 
												SystemGlobalText.Instance.GetText( 24, 312 ), 
												SystemGlobalText.Instance.GetText( 24, 313 ), 
												SystemGlobalText.Instance.GetText( 24, 314 ), 
												SystemGlobalText.Instance.GetText( 24, 302 )};
		}

		// MAIL and SELECT come from table 3 and are the same for all groups. They are built once
		// outside the group checks.
		TUTORIAL_TEXT_MAIL = new string[]  {	SystemGlobalText.Instance.GetText( 3, 194 ), 
												SystemGlobalText.Instance.GetText( 3, 195 ), 
												SystemGlobalText.Instance.GetText( 3, 196 )};
		TUTORIAL_TEXT_SELECT = new string[]  {	SystemGlobalText.Instance.GetText( 3, 30 ), 
												SystemGlobalText.Instance.GetText( 3, 31 ), 
												SystemGlobalText.Instance.GetText( 3, 32 ), 
												SystemGlobalText.Instance.GetText( 3, 33 ), 
												SystemGlobalText.Instance.GetText( 3, 34 )};

		// 各選抜ごとのやり方を表示
		if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
			// The live-start sequence per group is 5 + 1 + 1 + 4 + 3 = 15 consecutive ids. For
			// PRIDELOR they are 10 to 23 and for ALBETOR 152 to 165. They are split, in order,
			// across LIVE_START, LIVE_SCORE, LIVE_ICON, LIVE_LIVE_START and LIVE_MENTAL.
			TUTORIAL_TEXT_LIVE_START = new string[]{SystemGlobalText.Instance.GetText( 24, 10 ), 
												SystemGlobalText.Instance.GetText( 24, 11 ), 
												SystemGlobalText.Instance.GetText( 24, 12 ), 
												SystemGlobalText.Instance.GetText( 24, 13 ), 
												SystemGlobalText.Instance.GetText( 24, 14 )};
			TUTORIAL_TEXT_LIVE_SCORE = new string[]{SystemGlobalText.Instance.GetText( 24, 15 )};
			TUTORIAL_TEXT_LIVE_ICON = new string[]{SystemGlobalText.Instance.GetText( 24, 16 )};
			TUTORIAL_TEXT_LIVE_LIVE_START = new string[]{	SystemGlobalText.Instance.GetText( 24, 17 ), 
													SystemGlobalText.Instance.GetText( 24, 18 ), 
													SystemGlobalText.Instance.GetText( 24, 19 ), 
													SystemGlobalText.Instance.GetText( 24, 20 )};
			TUTORIAL_TEXT_LIVE_MENTAL = new string[]{SystemGlobalText.Instance.GetText( 24, 21 ), 
												SystemGlobalText.Instance.GetText( 24, 22 ), 
												SystemGlobalText.Instance.GetText( 24, 23 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
			TUTORIAL_TEXT_LIVE_START = new string[]{SystemGlobalText.Instance.GetText( 24, 152 ), 
												SystemGlobalText.Instance.GetText( 24, 153 ), 
												SystemGlobalText.Instance.GetText( 24, 154 ), 
												SystemGlobalText.Instance.GetText( 24, 155 ), 
												SystemGlobalText.Instance.GetText( 24, 156 )};
			TUTORIAL_TEXT_LIVE_SCORE = new string[]{SystemGlobalText.Instance.GetText( 24, 157 )};
			TUTORIAL_TEXT_LIVE_ICON = new string[]{SystemGlobalText.Instance.GetText( 24, 158 )};
			TUTORIAL_TEXT_LIVE_LIVE_START = new string[]{	SystemGlobalText.Instance.GetText( 24, 159 ), 
													SystemGlobalText.Instance.GetText( 24, 160 ), 
													SystemGlobalText.Instance.GetText( 24, 161 ), 
													SystemGlobalText.Instance.GetText( 24, 162 )};
			TUTORIAL_TEXT_LIVE_MENTAL = new string[]{SystemGlobalText.Instance.GetText( 24, 163 ), 
												SystemGlobalText.Instance.GetText( 24, 164 ), 
												SystemGlobalText.Instance.GetText( 24, 165 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
			TUTORIAL_TEXT_LIVE_START = new string[]{SystemGlobalText.Instance.GetText( 24, 218 ), 
												SystemGlobalText.Instance.GetText( 24, 219 ), 
												SystemGlobalText.Instance.GetText( 24, 220 ), 
												SystemGlobalText.Instance.GetText( 24, 221 ), 
												SystemGlobalText.Instance.GetText( 24, 222 )};
			TUTORIAL_TEXT_LIVE_SCORE = new string[]{SystemGlobalText.Instance.GetText( 24, 223 )};
			TUTORIAL_TEXT_LIVE_ICON = new string[]{SystemGlobalText.Instance.GetText( 24, 224 )};
			TUTORIAL_TEXT_LIVE_LIVE_START = new string[]{	SystemGlobalText.Instance.GetText( 24, 225 ), 
													SystemGlobalText.Instance.GetText( 24, 226 ), 
													SystemGlobalText.Instance.GetText( 24, 227 ), 
													SystemGlobalText.Instance.GetText( 24, 228 )};
			TUTORIAL_TEXT_LIVE_MENTAL = new string[]{SystemGlobalText.Instance.GetText( 24, 229 ), 
												SystemGlobalText.Instance.GetText( 24, 230 ), 
												SystemGlobalText.Instance.GetText( 24, 231 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
			TUTORIAL_TEXT_LIVE_START = new string[]{SystemGlobalText.Instance.GetText( 24, 269 ), 
												SystemGlobalText.Instance.GetText( 24, 270 ), 
												SystemGlobalText.Instance.GetText( 24, 271 ), 
												SystemGlobalText.Instance.GetText( 24, 272 ), 
												SystemGlobalText.Instance.GetText( 24, 273 )};
			TUTORIAL_TEXT_LIVE_SCORE = new string[]{SystemGlobalText.Instance.GetText( 24, 274 )};
			TUTORIAL_TEXT_LIVE_ICON = new string[]{SystemGlobalText.Instance.GetText( 24, 275 )};
			TUTORIAL_TEXT_LIVE_LIVE_START = new string[]{	SystemGlobalText.Instance.GetText( 24, 276 ), 
													SystemGlobalText.Instance.GetText( 24, 277 ), 
													SystemGlobalText.Instance.GetText( 24, 278 ), 
													SystemGlobalText.Instance.GetText( 24, 279 )};
			TUTORIAL_TEXT_LIVE_MENTAL = new string[]{SystemGlobalText.Instance.GetText( 24, 280 ), 
												SystemGlobalText.Instance.GetText( 24, 281 ), 
												SystemGlobalText.Instance.GetText( 24, 282 )};
		}
		// The same 11 pages for every group. Ids 101 to 107 are followed by 111 to 114, so 108 to
		// 110 are skipped. TUTORIAL_IMAGE_LIVE_ETC below has 11 entries to match page for page.
		TUTORIAL_TEXT_LIVE_ETC = new string[]{SystemGlobalText.Instance.GetText( 24, 101 ), 
											SystemGlobalText.Instance.GetText( 24, 102 ), 
											SystemGlobalText.Instance.GetText( 24, 103 ), 
											SystemGlobalText.Instance.GetText( 24, 104 ), 
											SystemGlobalText.Instance.GetText( 24, 105 ), 
											SystemGlobalText.Instance.GetText( 24, 106 ), 
											SystemGlobalText.Instance.GetText( 24, 107 ), 
											SystemGlobalText.Instance.GetText( 24, 111 ), 
											SystemGlobalText.Instance.GetText( 24, 112 ), 
											SystemGlobalText.Instance.GetText( 24, 113 ), 
											SystemGlobalText.Instance.GetText( 24, 114 )};

		// Offset added to every GetTutorialImage set number below, so one table layout serves all
		// four groups. For example, the live-touch set is 1 + 0 = 1 for PRIDELOR, 1 + 100 = 101
		// for ALBETOR, 201 for TELREVIO and 301 for TELNORA.
		int groupOffset = 0;
		// There is no default branch. An unknown group keeps offset 0 and so gets the first
		// group's image sets, while the text arrays above keep their previous values.
		switch (GameStateManager.g_selectedGroup) {
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
			groupOffset = 0;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
			groupOffset = 100;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
			groupOffset = 200;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
			groupOffset = 300;
			break;
		}
		// Second argument is the image number inside the set. Pages 0 to 4 use image 4, pages 5
		// and 6 use image 5, and pages 7 to 10 use image 6. A page change in
		// TUTORIAL_TEXT_LIVE_ETC needs the matching change here to keep the two aligned.
		TUTORIAL_IMAGE_LIVE_ETC = new string[]{DataBase.GetTutorialImage(1 + groupOffset , 4),
												DataBase.GetTutorialImage(1 + groupOffset , 4),
												DataBase.GetTutorialImage(1 + groupOffset , 4),
												DataBase.GetTutorialImage(1 + groupOffset , 4),
												DataBase.GetTutorialImage(1 + groupOffset , 4),
												DataBase.GetTutorialImage(1 + groupOffset , 5),
												DataBase.GetTutorialImage(1 + groupOffset , 5),
												DataBase.GetTutorialImage(1 + groupOffset , 6),
												DataBase.GetTutorialImage(1 + groupOffset , 6),
												DataBase.GetTutorialImage(1 + groupOffset , 6),
												DataBase.GetTutorialImage(1 + groupOffset , 6)
		};

		// The practice texts are the same for all groups. TRAINING_HOME has 1 page, TRAINING1 has
		// 4, TRAINING2 has 3, TRAINING3 has 4 and TRAINING4 has 4, and StartTutorial picks one per
		// LIVE_PRACTICE step.
		TUTORIAL_SIMPLIFY_LIVE_TRAINING_HOME = new string[]{SystemGlobalText.Instance.GetText( 24, 343 )};
		TUTORIAL_SIMPLIFY_LIVE_TRAINING1 = new string[]{SystemGlobalText.Instance.GetText( 24, 344 ), 
														SystemGlobalText.Instance.GetText( 24, 345 ), 
														SystemGlobalText.Instance.GetText( 24, 346 ), 
														SystemGlobalText.Instance.GetText( 24, 347 )};
		TUTORIAL_SIMPLIFY_LIVE_TRAINING2 = new string[]{SystemGlobalText.Instance.GetText( 24, 348 ), 
														SystemGlobalText.Instance.GetText( 24, 349 ), 
														SystemGlobalText.Instance.GetText( 24, 350 )};
		TUTORIAL_SIMPLIFY_LIVE_TRAINING3 = new string[]{SystemGlobalText.Instance.GetText( 24, 351 ), 
														SystemGlobalText.Instance.GetText( 24, 352 ), 
														SystemGlobalText.Instance.GetText( 24, 353 ), 
														SystemGlobalText.Instance.GetText( 24, 354 )};
		// The last two pages use ids 361 and 362, the same ids as the second and third pages of
		// TUTORIAL_TEXT_SELNEZA_END. Editing those texts changes both sequences.
		TUTORIAL_SIMPLIFY_LIVE_TRAINING4 = new string[]{SystemGlobalText.Instance.GetText( 24, 355 ), 
														SystemGlobalText.Instance.GetText( 24, 356 ), 
														SystemGlobalText.Instance.GetText( 24, 361 ), 
														SystemGlobalText.Instance.GetText( 24, 362 )};

		// LIVE, LIVE_TOUCH, LIVE_SKILL and LIVE_STAR come from table 3 and do not depend on the
		// group. Only the live-touch images below use groupOffset.
		TUTORIAL_TEXT_LIVE = new string[]{SystemGlobalText.Instance.GetText( 3, 163 )};
		TUTORIAL_TEXT_LIVE_TOUCH = new string[]{SystemGlobalText.Instance.GetText( 3, 164 ), 
											SystemGlobalText.Instance.GetText( 3, 165 ), 
											SystemGlobalText.Instance.GetText( 3, 166 ), 
											SystemGlobalText.Instance.GetText( 3, 167 )};
		// Four images for the four LIVE_TOUCH pages. Pages 2 and 3 both use image 3 of the set, so
		// the last page repeats the previous picture.
		TUTORIAL_IMAGE_LIVE_TOUCH = new string[]{DataBase.GetTutorialImage(1 + groupOffset , 1),
												DataBase.GetTutorialImage(1 + groupOffset , 2),
												DataBase.GetTutorialImage(1 + groupOffset , 3),
												DataBase.GetTutorialImage(1 + groupOffset , 3)
		};
		TUTORIAL_TEXT_LIVE_SKILL = new string[]{SystemGlobalText.Instance.GetText( 3, 168 )};
		TUTORIAL_TEXT_LIVE_STAR = new string[]{SystemGlobalText.Instance.GetText( 3, 169 )};

		// 各選抜ごとのやり方を表示
		if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
			// RESULT has 2 pages, RESULT_RANK 1 and RESULT_SCORE 3 in every group. LP has 7 pages
			// in every group, and its last page is id 146 for all four groups, so that page is
			// shared.
			TUTORIAL_TEXT_RESULT = new string[]{SystemGlobalText.Instance.GetText( 24, 25 ), SystemGlobalText.Instance.GetText( 24, 126 )};
			TUTORIAL_TEXT_RESULT_RANK = new string[]{SystemGlobalText.Instance.GetText( 24, 26 )};
			TUTORIAL_TEXT_RESULT_SCORE = new string[]{	SystemGlobalText.Instance.GetText( 24, 27 ), 
														SystemGlobalText.Instance.GetText( 24, 28 ), 
														SystemGlobalText.Instance.GetText( 24, 29 )};
			// LP pages are listed in display order, not id order. For PRIDELOR the order is 37,
			// 38, 45, 39, 46, 135, 146, so a page from the 44+ range sits between earlier ids.
			TUTORIAL_TEXT_LP = new string[]{SystemGlobalText.Instance.GetText( 24, 37 ), 
											SystemGlobalText.Instance.GetText( 24, 38 ), 
											SystemGlobalText.Instance.GetText( 24, 45 ), 
											SystemGlobalText.Instance.GetText( 24, 39 ), 
											SystemGlobalText.Instance.GetText( 24, 46 ), 
											SystemGlobalText.Instance.GetText( 24, 135 ), 
											SystemGlobalText.Instance.GetText( 24, 146 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
			TUTORIAL_TEXT_RESULT = new string[]{SystemGlobalText.Instance.GetText( 24, 167 ), SystemGlobalText.Instance.GetText( 24, 193 )};
			TUTORIAL_TEXT_RESULT_RANK = new string[]{SystemGlobalText.Instance.GetText( 24, 168 )};
			TUTORIAL_TEXT_RESULT_SCORE = new string[]{	SystemGlobalText.Instance.GetText( 24, 169 ), 
														SystemGlobalText.Instance.GetText( 24, 170 ), 
														SystemGlobalText.Instance.GetText( 24, 171 )};
			TUTORIAL_TEXT_LP = new string[]{SystemGlobalText.Instance.GetText( 24, 179 ), 
											SystemGlobalText.Instance.GetText( 24, 180 ), 
											SystemGlobalText.Instance.GetText( 24, 187 ), 
											SystemGlobalText.Instance.GetText( 24, 181 ), 
											SystemGlobalText.Instance.GetText( 24, 188 ), 
											SystemGlobalText.Instance.GetText( 24, 202 ), 
											SystemGlobalText.Instance.GetText( 24, 146 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
			TUTORIAL_TEXT_RESULT = new string[]{SystemGlobalText.Instance.GetText( 24, 233 ), SystemGlobalText.Instance.GetText( 24, 259 )};
			TUTORIAL_TEXT_RESULT_RANK = new string[]{SystemGlobalText.Instance.GetText( 24, 234 )};
			TUTORIAL_TEXT_RESULT_SCORE = new string[]{	SystemGlobalText.Instance.GetText( 24, 235 ), 
														SystemGlobalText.Instance.GetText( 24, 236 ), 
														SystemGlobalText.Instance.GetText( 24, 237 )};
			TUTORIAL_TEXT_LP = new string[]{SystemGlobalText.Instance.GetText( 24, 245 ), 
											SystemGlobalText.Instance.GetText( 24, 246 ), 
											SystemGlobalText.Instance.GetText( 24, 253 ), 
											SystemGlobalText.Instance.GetText( 24, 247 ), 
											SystemGlobalText.Instance.GetText( 24, 254 ), 
											SystemGlobalText.Instance.GetText( 24, 268 ), 
											SystemGlobalText.Instance.GetText( 24, 146 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
			TUTORIAL_TEXT_RESULT = new string[]{SystemGlobalText.Instance.GetText( 24, 284 ), SystemGlobalText.Instance.GetText( 24, 310 )};
			TUTORIAL_TEXT_RESULT_RANK = new string[]{SystemGlobalText.Instance.GetText( 24, 285 )};
			TUTORIAL_TEXT_RESULT_SCORE = new string[]{	SystemGlobalText.Instance.GetText( 24, 286 ), 
														SystemGlobalText.Instance.GetText( 24, 287 ), 
														SystemGlobalText.Instance.GetText( 24, 288 )};
			TUTORIAL_TEXT_LP = new string[]{SystemGlobalText.Instance.GetText( 24, 296 ), 
											SystemGlobalText.Instance.GetText( 24, 297 ), 
											SystemGlobalText.Instance.GetText( 24, 304 ), 
											SystemGlobalText.Instance.GetText( 24, 298 ), 
											SystemGlobalText.Instance.GetText( 24, 305 ), 
											SystemGlobalText.Instance.GetText( 24, 319 ), 
											SystemGlobalText.Instance.GetText( 24, 146 )};
		}

		// From here the arrays are the same for every group, except the INIT_INPUT, CHOICEMEMBER,
		// MEMBERCONFIRM and GROUP_CHANGE texts and the image sets, which still use groupOffset.
		TUTORIAL_TEXT_LIVE_END = new string[]{SystemGlobalText.Instance.GetText( 24, 375 ), 
											SystemGlobalText.Instance.GetText( 24, 376 ), 
											SystemGlobalText.Instance.GetText( 24, 377 )};
		TUTORIAL_TEXT_SELNEZA_END = new string[]{ SystemGlobalText.Instance.GetText( 24, 360 ), 
											SystemGlobalText.Instance.GetText( 24, 361 ), 
											SystemGlobalText.Instance.GetText( 24, 362 )};
		TUTORIAL_TEXT_FAVORITE = new string[]{SystemGlobalText.Instance.GetText( 24, 340 ), 
											SystemGlobalText.Instance.GetText( 24, 341 )};
		// APP_DESCRIPTION's last page, id 339, is also the only page of
		// TUTORIAL_TEXT_SKIP_FAVORITE_BEFORE, so the two steps share that text.
		TUTORIAL_TEXT_APP_DESCRIPTION = new string[]{SystemGlobalText.Instance.GetText( 24, 336 ), 
													SystemGlobalText.Instance.GetText( 24, 337 ), 
													SystemGlobalText.Instance.GetText( 24, 338 ),
													SystemGlobalText.Instance.GetText( 24, 339 )};
		TUTORIAL_TEXT_RETURN = new string[]{SystemGlobalText.Instance.GetText( 3, 179 ), 
											SystemGlobalText.Instance.GetText( 3, 180 ), 
											SystemGlobalText.Instance.GetText( 3, 181 )};
		// Pages come in the order 40, 47, 41, 48, so ids from two runs alternate. StartTutorial
		// shows THEME without images or names.
		TUTORIAL_TEXT_THEME = new string[]{SystemGlobalText.Instance.GetText( 24, 40 ), 
											SystemGlobalText.Instance.GetText( 24, 47 ),
                                            SystemGlobalText.Instance.GetText( 24, 41 ), 
											SystemGlobalText.Instance.GetText( 24, 48 )};
		// Four N_LESSON pages paired with four images. Image 1 of set 4 + offset is shown for the
		// first three pages and image 2 for the last.
		TUTORIAL_TEXT_N_LESSON = new string[]{SystemGlobalText.Instance.GetText( 3, 75 ), 
											SystemGlobalText.Instance.GetText( 3, 76 ), 
											SystemGlobalText.Instance.GetText( 3, 77 ), 
											SystemGlobalText.Instance.GetText( 3, 78 )};
		TUTORIAL_TEXT_N_LESSON_END = new string[]{  SystemGlobalText.Instance.GetText( 24, 363 )};
		TUTORIAL_IMAGE_N_LESSON =  new string[]{DataBase.GetTutorialImage(4 + groupOffset , 1),
												DataBase.GetTutorialImage(4 + groupOffset , 1),
												DataBase.GetTutorialImage(4 + groupOffset , 1),
												DataBase.GetTutorialImage(4 + groupOffset , 2)
		};
		// The S_LESSON front, body and end steps each have two pages. Only the body,
		// TUTORIAL_TEXT_S_LESSON, is paired with an image array, which uses image 3 of the same
		// set as N_LESSON for both pages.
		TUTORIAL_TEXT_S_LESSON_FRONT = new string[]{SystemGlobalText.Instance.GetText( 24, 364 ), SystemGlobalText.Instance.GetText( 24, 365 )};
		TUTORIAL_TEXT_S_LESSON = new string[]{SystemGlobalText.Instance.GetText( 24, 70 ), SystemGlobalText.Instance.GetText( 24, 71 )};
		TUTORIAL_TEXT_S_LESSON_END = new string[]{SystemGlobalText.Instance.GetText( 24, 366 ), SystemGlobalText.Instance.GetText( 24, 367 )};
		TUTORIAL_IMAGE_S_LESSON =  new string[]{DataBase.GetTutorialImage(4 + groupOffset , 3),
												DataBase.GetTutorialImage(4 + groupOffset , 3)
		};

		// Three skill-lesson pages paired with images 1, 2 and 3 of set 16 + offset. For TELNORA
		// that is set 316.
		TUTORIAL_TEXT_SKILL_LESSON = new string[]{SystemGlobalText.Instance.GetText( 24, 326 ), SystemGlobalText.Instance.GetText( 24, 327), SystemGlobalText.Instance.GetText( 24, 328 )};
		TUTORIAL_IMAGE_SKILL_LESSON =  new string[]{DataBase.GetTutorialImage(16 + groupOffset , 1),
													DataBase.GetTutorialImage(16 + groupOffset , 2),
													DataBase.GetTutorialImage(16 + groupOffset , 3)
		};

		// Three JANKEN pages from table 3. The images are set 5 + offset, image 1 for the first
		// two pages and image 2 for the third.
		TUTORIAL_TEXT_JANKEN = new string[]{SystemGlobalText.Instance.GetText( 3, 115 ), 
											SystemGlobalText.Instance.GetText( 3, 116 ), 
											SystemGlobalText.Instance.GetText( 3, 117 )};
		TUTORIAL_IMAGE_JANKEN =  new string[]{DataBase.GetTutorialImage(5 + groupOffset , 1),
												DataBase.GetTutorialImage(5 + groupOffset , 1),
												DataBase.GetTutorialImage(5 + groupOffset , 2)
		};
		// DASSFRONT text has 1 page while its image array has 2 entries. StartTutorial's DASSFRONT
		// step shows the tutorial member's photo, not this array.
		TUTORIAL_TEXT_DASSFRONT = new string[]{SystemGlobalText.Instance.GetText( 24, 359 )};
		TUTORIAL_IMAGE_DASSFRONT =  new string[]{DataBase.GetTutorialImage(10 + groupOffset , 1),DataBase.GetTutorialImage(10 + groupOffset , 1)
		};
		// Four TICKET pages, all showing image 1 of set 6 + offset.
		TUTORIAL_TEXT_TICKET = new string[]{SystemGlobalText.Instance.GetText( 3, 118 ), 
											SystemGlobalText.Instance.GetText( 3, 119 ), 
											SystemGlobalText.Instance.GetText( 3, 120 ), 
											SystemGlobalText.Instance.GetText( 3, 121 )};
		TUTORIAL_IMAGE_TICKET =  new string[]{DataBase.GetTutorialImage(6 + groupOffset , 1),
												DataBase.GetTutorialImage(6 + groupOffset , 1),
												DataBase.GetTutorialImage(6 + groupOffset , 1),
												DataBase.GetTutorialImage(6 + groupOffset , 1)
		};

		// Three OWAKARE pages with image 1 of set 9 + offset on each.
		TUTORIAL_TEXT_OWAKARE = new string[]{SystemGlobalText.Instance.GetText( 24, 116 ), 
											SystemGlobalText.Instance.GetText( 24, 117 ), 
											SystemGlobalText.Instance.GetText( 24, 118 )};
		TUTORIAL_IMAGE_OWAKARE =  new string[]{DataBase.GetTutorialImage(9 + groupOffset , 1),
												DataBase.GetTutorialImage(9 + groupOffset , 1),
												DataBase.GetTutorialImage(9 + groupOffset , 1)
		};

		// Four STAGE pages with image 1 of set 7 + offset on each.
		TUTORIAL_TEXT_STAGE = new string[]{SystemGlobalText.Instance.GetText( 24, 50 ), 
											SystemGlobalText.Instance.GetText( 24, 51 ), 
											SystemGlobalText.Instance.GetText( 24, 52 ), 
											SystemGlobalText.Instance.GetText( 24, 53 )};
		TUTORIAL_IMAGE_STAGE =  new string[]{DataBase.GetTutorialImage(7 + groupOffset , 1),
												DataBase.GetTutorialImage(7 + groupOffset , 1),
												DataBase.GetTutorialImage(7 + groupOffset , 1),
												DataBase.GetTutorialImage(7 + groupOffset , 1)
		};

		// The unit sequence has UNIT_FRONT (2 pages), UNIT (3 pages, paired with set 8 images),
		// UNIT_OTHER_SELECT (3) and UNIT_END (2). Only UNIT uses images from the table; the others
		// show the tutorial member.
		TUTORIAL_TEXT_UNIT_FRONT = new string[]{SystemGlobalText.Instance.GetText( 24, 368 ), SystemGlobalText.Instance.GetText( 24, 369 )};
		TUTORIAL_TEXT_UNIT = new string[]{SystemGlobalText.Instance.GetText( 24, 90 ), 
											SystemGlobalText.Instance.GetText( 24, 91 ), 
											SystemGlobalText.Instance.GetText( 24, 92 )};
		TUTORIAL_TEXT_UNIT_OTHER_SELECT = new string[]{SystemGlobalText.Instance.GetText( 24, 370 ), SystemGlobalText.Instance.GetText( 24, 371 ), SystemGlobalText.Instance.GetText( 24, 372 )};
		TUTORIAL_TEXT_UNIT_END = new string[]{SystemGlobalText.Instance.GetText( 24, 373 ), SystemGlobalText.Instance.GetText( 24, 374 )};

		TUTORIAL_IMAGE_UNIT =  new string[]{DataBase.GetTutorialImage(8 + groupOffset , 1),
												DataBase.GetTutorialImage(8 + groupOffset , 1),
												DataBase.GetTutorialImage(8 + groupOffset , 1)
		};
		// StartTutorial runs each page of this array, or of TUTORIAL_TEXT_SKIP_NAME_CONFIRM when
		// skipping, through string.Format with g_userName. The text may therefore hold a {0}
		// placeholder and no other unescaped braces.
		TUTORIAL_TEXT_NAME_CONFIRM = new string[]{SystemGlobalText.Instance.GetText( 24, 342 )};
		// One page each for INIT_INPUT, CHOICEMEMBER and MEMBERCONFIRM per group. Each group's ids
		// are base, base + 2 and base + 3, for example 30, 32, 33 for PRIDELOR and 172, 174, 175
		// for ALBETOR.
		if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
			TUTORIAL_TEXT_INIT_INPUT = new string[]{SystemGlobalText.Instance.GetText( 24, 30 )};
			TUTORIAL_TEXT_CHOICEMEMBER = new string[]{SystemGlobalText.Instance.GetText( 24, 32 )};
			TUTORIAL_TEXT_MEMBERCONFIRM = new string[]{SystemGlobalText.Instance.GetText( 24, 33 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
			TUTORIAL_TEXT_INIT_INPUT = new string[]{SystemGlobalText.Instance.GetText( 24, 172 )};
			TUTORIAL_TEXT_CHOICEMEMBER = new string[]{SystemGlobalText.Instance.GetText( 24, 174 )};
			TUTORIAL_TEXT_MEMBERCONFIRM = new string[]{SystemGlobalText.Instance.GetText( 24, 175 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
			TUTORIAL_TEXT_INIT_INPUT = new string[]{SystemGlobalText.Instance.GetText( 24, 238 )};
			TUTORIAL_TEXT_CHOICEMEMBER = new string[]{SystemGlobalText.Instance.GetText( 24, 240 )};
			TUTORIAL_TEXT_MEMBERCONFIRM = new string[]{SystemGlobalText.Instance.GetText( 24, 241 )};
		}
		else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
			TUTORIAL_TEXT_INIT_INPUT = new string[]{SystemGlobalText.Instance.GetText( 24, 289 )};
			TUTORIAL_TEXT_CHOICEMEMBER = new string[]{SystemGlobalText.Instance.GetText( 24, 291 )};
			TUTORIAL_TEXT_MEMBERCONFIRM = new string[]{SystemGlobalText.Instance.GetText( 24, 292 )};
		}
		// Five EVENT_RANKING pages. The images are set 11 + offset, image 1 for pages 0 and 1 and
		// image 2 for pages 2 to 4.
		TUTORIAL_TEXT_EVENTRANKING = new string[]{SystemGlobalText.Instance.GetText( 24, 147 ),SystemGlobalText.Instance.GetText( 24, 148 ), SystemGlobalText.Instance.GetText( 24, 149 ), SystemGlobalText.Instance.GetText( 24, 150 ), SystemGlobalText.Instance.GetText( 24, 151 )};
		TUTORIAL_IMAGE_EVENTRANKING =  new string[]{DataBase.GetTutorialImage(11 + groupOffset , 1),
			DataBase.GetTutorialImage(11 + groupOffset , 1),
			DataBase.GetTutorialImage(11 + groupOffset , 2),
			DataBase.GetTutorialImage(11 + groupOffset , 2),
			DataBase.GetTutorialImage(11 + groupOffset , 2)};
		// Two LIVE_BONUS pages, both with image 1 of set 12 + offset.
		TUTORIAL_TEXT_LIVEBONUS = new string[]{SystemGlobalText.Instance.GetText( 24, 54 ), SystemGlobalText.Instance.GetText( 24, 55 )};
		TUTORIAL_IMAGE_LIVEBONUS =  new string[]{DataBase.GetTutorialImage(12 + groupOffset , 1),
			DataBase.GetTutorialImage(12 + groupOffset , 1)};
		// SHINMITU text comes from table 0, not 24. Its five pages use image 1 of set 13 + offset
		// three times, then image 2 twice.
		TUTORIAL_TEXT_SHINMITU = new string[]{SystemGlobalText.Instance.GetText( 0, 379 ), SystemGlobalText.Instance.GetText( 0, 380 ), SystemGlobalText.Instance.GetText( 0, 381 ), SystemGlobalText.Instance.GetText( 0, 382 ), SystemGlobalText.Instance.GetText( 0, 383 )};
		TUTORIAL_IMAGE_SHINMITU =  new string[]{DataBase.GetTutorialImage(13 + groupOffset , 1),
			DataBase.GetTutorialImage(13 + groupOffset , 1),
			DataBase.GetTutorialImage(13 + groupOffset , 1),
			DataBase.GetTutorialImage(13 + groupOffset , 2),
			DataBase.GetTutorialImage(13 + groupOffset , 2)};
		// Nine GROUP_EVENT pages from table 0, paired with images 1, 2 and 3 of set 14 + offset,
		// three pages each. StartTutorial may overwrite page 0 in this array.
		TUTORIAL_TEXT_GROUP_EVENT = new string[]{SystemGlobalText.Instance.GetText( 0, 555 ), 
												 SystemGlobalText.Instance.GetText( 0, 556 ), 
												 SystemGlobalText.Instance.GetText( 0, 557 ), 
												 SystemGlobalText.Instance.GetText( 0, 558 ), 
												 SystemGlobalText.Instance.GetText( 0, 559 ),
												 SystemGlobalText.Instance.GetText( 0, 560 ), 
												 SystemGlobalText.Instance.GetText( 0, 561 ), 
												 SystemGlobalText.Instance.GetText( 0, 562 ),
												 SystemGlobalText.Instance.GetText( 0, 563 )};
		TUTORIAL_IMAGE_GROUP_EVENT =  new string[]{DataBase.GetTutorialImage(14 + groupOffset , 1),
												  DataBase.GetTutorialImage(14 + groupOffset , 1),
			 									  DataBase.GetTutorialImage(14 + groupOffset , 1),
			 									  DataBase.GetTutorialImage(14 + groupOffset , 2),
			 									  DataBase.GetTutorialImage(14 + groupOffset , 2),
			 									  DataBase.GetTutorialImage(14 + groupOffset , 2),
			 									  DataBase.GetTutorialImage(14 + groupOffset , 3),
			 									  DataBase.GetTutorialImage(14 + groupOffset , 3),
												  DataBase.GetTutorialImage(14 + groupOffset , 3)};
		TUTORIAL_TEXT_GROUP_SELECT = new string[]{SystemGlobalText.Instance.GetText( 24, 216 )};
		// Only the first GROUP_CHANGE page differs by group (209, 210, 211 or 212). Pages 213 to
		// 215 are shared. The default branch falls back to the PRIDELOR first page, so this array
		// is always rebuilt even for an unknown group.
		switch(GameStateManager.g_selectedGroup) {
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
			TUTORIAL_TEXT_GROUP_CHANGE = new string[]{SystemGlobalText.Instance.GetText( 24, 209 ), 
													SystemGlobalText.Instance.GetText( 24, 213 ), 
													SystemGlobalText.Instance.GetText( 24, 214 ), 
													SystemGlobalText.Instance.GetText( 24, 215 )};
			break;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
			TUTORIAL_TEXT_GROUP_CHANGE = new string[]{SystemGlobalText.Instance.GetText( 24, 210 ), 
													SystemGlobalText.Instance.GetText( 24, 213 ), 
													SystemGlobalText.Instance.GetText( 24, 214 ), 
													SystemGlobalText.Instance.GetText( 24, 215 )};
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
			TUTORIAL_TEXT_GROUP_CHANGE = new string[]{SystemGlobalText.Instance.GetText( 24, 211 ), 
													SystemGlobalText.Instance.GetText( 24, 213 ), 
													SystemGlobalText.Instance.GetText( 24, 214 ), 
													SystemGlobalText.Instance.GetText( 24, 215 )};
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
			TUTORIAL_TEXT_GROUP_CHANGE = new string[]{SystemGlobalText.Instance.GetText( 24, 212 ), 
													SystemGlobalText.Instance.GetText( 24, 213 ), 
													SystemGlobalText.Instance.GetText( 24, 214 ), 
													SystemGlobalText.Instance.GetText( 24, 215 )};
			break;
		default:
			TUTORIAL_TEXT_GROUP_CHANGE = new string[]{SystemGlobalText.Instance.GetText( 24, 209 ), 
													SystemGlobalText.Instance.GetText( 24, 213 ), 
													SystemGlobalText.Instance.GetText( 24, 214 ), 
													SystemGlobalText.Instance.GetText( 24, 215 )};
			break;
	   }
		// Four images for the four GROUP_CHANGE pages: image 1 of set 15 + offset for the first
		// two and image 2 for the last two.
		TUTORIAL_IMAGE_GROUP_CHANGE =  new string[]{DataBase.GetTutorialImage(15 + groupOffset , 1),
													DataBase.GetTutorialImage(15 + groupOffset , 1),
													DataBase.GetTutorialImage(15 + groupOffset , 2),
													DataBase.GetTutorialImage(15 + groupOffset , 2)};
		// All four welcome texts are built whatever group is selected, because each WELCOME step
		// in StartTutorial names its group directly. Any of them can be shown.
		TUTORIAL_TEXT_WELCOME_PRIDELOR = new string[]{SystemGlobalText.Instance.GetText( 24, 203 ), 
												SystemGlobalText.Instance.GetText( 24, 204 ), 
												SystemGlobalText.Instance.GetText( 24, 205 )};
		TUTORIAL_TEXT_WELCOME_ALBETOR = new string[]{SystemGlobalText.Instance.GetText( 24, 206 ), 
												SystemGlobalText.Instance.GetText( 24, 207 ), 
												SystemGlobalText.Instance.GetText( 24, 208 )};
		TUTORIAL_TEXT_WELCOME_TELREVIO = new string[]{SystemGlobalText.Instance.GetText( 24, 320 ), 
												SystemGlobalText.Instance.GetText( 24, 321 ), 
												SystemGlobalText.Instance.GetText( 24, 322 )};
		TUTORIAL_TEXT_WELCOME_TELNORA = new string[]{SystemGlobalText.Instance.GetText( 24, 323 ), 
												SystemGlobalText.Instance.GetText( 24, 324 ), 
												SystemGlobalText.Instance.GetText( 24, 325 )};
		// One-page texts used by the skip path: SKIP_FAVORITE_BEFORE has its own step, and
		// SKIP_NAME_CONFIRM replaces NAME_CONFIRM's text when g_isSkipTutorial is set.
		TUTORIAL_TEXT_SKIP_FAVORITE_BEFORE = new string[]{SystemGlobalText.Instance.GetText( 24, 339 )};
		TUTORIAL_TEXT_SKIP_NAME_CONFIRM = new string[]{SystemGlobalText.Instance.GetText( 24, 380 )};
	}

	// Update is called once per frame
	void Update () {
		// Once StartTutorial has set createPopupBG, this removes the popup background on any frame
		// where PopUpManager.IsPopUpData() returns 1. The test repeats every frame, so a
		// background created later is also removed as soon as that condition holds.
		if (createPopupBG && PopUpManager.Instance.IsPopUpData() == 1) {
			PopUpManager.Instance.DestroyPopUpBG();
		}
	}

	// チュートリアル開始
	public void StartTutorial(eTUTORIAL_STEP num, int[] textureMemberId = null)
	{
		// StartTutorial shows one tutorial popup. The first switch chooses the page texts, images,
		// names, progress data and button type for the step. The second switch opens the popup
		// type for the step, and the final calls fill it. textureMemberId is read only by SELECT
		// and the LIVE_START to LIVE_MENTAL steps; other steps ignore it. Init must have run, or
		// the arrays still hold their initial one-element values.
		state = GameStateManager.g_tutorial;
		
		//各ステップごとのチュートリアル文章を代入
		string[] str = {"a","b","c"};											
		// Everything defaults to empty: no images, no names, no progress and buttonType NONE. The
		// popup then gets only ChangeLabel. Steps that set none of these show only text with the
		// popup's own button setup. str starts as three fixed letters, which steps with no case of
		// their own keep.
		string[] texturePass = null;
		string[] textureName = null;
		int[] progress = null;
		int[] progressStep = null;
		bool popup = false;
		eBUTTON_TYPE buttonType = eBUTTON_TYPE.NONE;
		switch(num)
		{
		// INIT, CREATE and FIRST_UNIT set nothing. They reach the default popup type 5 and display
		// the three starting letters in str.
		case eTUTORIAL_STEP.INIT:
			break;
		case eTUTORIAL_STEP.CREATE:
			break;
		case eTUTORIAL_STEP.FIRST_UNIT:
			break;
		// TUTORIAL_TEXT_HOME may already have been formatted by SetCenterName, which edits page 0
		// in place. It must be called after Init and before this step for the centre name to
		// appear.
		case eTUTORIAL_STEP.HOME:
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			str = TUTORIAL_TEXT_HOME;
			break;
		case eTUTORIAL_STEP.HOME_2:
			// GameObject.Find only returns active objects named exactly "HomeMenuManager". If the
			// home scene is not loaded, it returns null and the GetComponent call on the next line
			// throws. These steps must therefore only be started from the home screen.
			m_themeCursorObj = GameObject.Find("HomeMenuManager");					//テーマカーソル
			m_themeCursorObj.GetComponent<HomeMenuManager>().DispTutorialLiveObject(true);
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			str = TUTORIAL_TEXT_HOME_2;
			break;
		case eTUTORIAL_STEP.SELNEZA:
			m_themeCursorObj = GameObject.Find("HomeMenuManager");					//テーマカーソル
			m_themeCursorObj.GetComponent<HomeMenuManager>().DispTutorialSelnezaObject(true);
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			str = TUTORIAL_TEXT_SELNEZA;
			break;
		// SELECT shows no button type of its own. Photos and names are built only when the caller
		// passes member ids, with one page slot per id. A null array leaves texturePass and
		// textureName null, so ChangeImage and ChangeName are skipped. An empty array gives
		// zero-length arrays, which are still passed.
		case eTUTORIAL_STEP.SELECT:
			str = TUTORIAL_TEXT_SELECT;
			if( textureMemberId != null )
			{
				texturePass = new string[textureMemberId.Length];
				textureName = new string[textureMemberId.Length];
				for( int i = 0; i < textureMemberId.Length; i++ )
				{
					if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
						// The second argument to GetMemberPhoto is fixed per group (1, 100001,
						// 200001 or 300001). For a group matching none of the four, texturePass[i]
						// stays null while textureName[i] is still filled.
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 1 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 100001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 200001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 300001 );
					}
					// Member names come from text table 4, indexed directly by the member id. The
					// same id serves as both the photo key and the name key.
					textureName[i] = SystemGlobalText.Instance.GetText( 4, textureMemberId[i] );
				}
			}
			break;
		// LIVE_START, LIVE_SCORE, LIVE_ICON, LIVE_LIVE_START and LIVE_MENTAL repeat SELECT's photo
		// and name building from textureMemberId, and add the SELECT_SCREEN button. The number of
		// images and names follows the id array, not the number of text pages.
		case eTUTORIAL_STEP.LIVE_START:
			str = TUTORIAL_TEXT_LIVE_START;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			if( textureMemberId != null )
			{
				texturePass = new string[textureMemberId.Length];
				textureName = new string[textureMemberId.Length];
				for( int i = 0; i < textureMemberId.Length; i++ )
				{
					if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 1 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 100001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 200001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 300001 );
					}
					textureName[i] = SystemGlobalText.Instance.GetText( 4, textureMemberId[i] );
				}
			}
			break;
		case eTUTORIAL_STEP.LIVE_SCORE:
			str = TUTORIAL_TEXT_LIVE_SCORE;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			if( textureMemberId != null )
			{
				texturePass = new string[textureMemberId.Length];
				textureName = new string[textureMemberId.Length];
				for( int i = 0; i < textureMemberId.Length; i++ )
				{
					if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 1 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 100001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 200001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 300001 );
					}
					textureName[i] = SystemGlobalText.Instance.GetText( 4, textureMemberId[i] );
				}
			}
			break;
		case eTUTORIAL_STEP.LIVE_ICON:
			str = TUTORIAL_TEXT_LIVE_ICON;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			if( textureMemberId != null )
			{
				texturePass = new string[textureMemberId.Length];
				textureName = new string[textureMemberId.Length];
				for( int i = 0; i < textureMemberId.Length; i++ )
				{
					if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 1 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 100001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 200001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 300001 );
					}
					textureName[i] = SystemGlobalText.Instance.GetText( 4, textureMemberId[i] );
				}
			}
			break;
		case eTUTORIAL_STEP.LIVE_LIVE_START:
			str = TUTORIAL_TEXT_LIVE_LIVE_START;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			if( textureMemberId != null )
			{
				texturePass = new string[textureMemberId.Length];
				textureName = new string[textureMemberId.Length];
				for( int i = 0; i < textureMemberId.Length; i++ )
				{
					if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 1 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 100001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 200001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 300001 );
					}
					textureName[i] = SystemGlobalText.Instance.GetText( 4, textureMemberId[i] );
				}
			}
			break;
		case eTUTORIAL_STEP.LIVE_MENTAL:
			str = TUTORIAL_TEXT_LIVE_MENTAL;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			if( textureMemberId != null )
			{
				texturePass = new string[textureMemberId.Length];
				textureName = new string[textureMemberId.Length];
				for( int i = 0; i < textureMemberId.Length; i++ )
				{
					if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 1 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 100001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 200001 );
					} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
						texturePass[i] = DataBase.GetMemberPhoto( textureMemberId[i], 300001 );
					}
					textureName[i] = SystemGlobalText.Instance.GetText( 4, textureMemberId[i] );
				}
			}
			break;
		case eTUTORIAL_STEP.LIVE_TOUCH:
			// LIVE_TOUCH uses the prebuilt image array directly, so its four images line up with
			// the four pages. It passes no names, so textureName stays null and ChangeName is not
			// called.
			str = TUTORIAL_TEXT_LIVE_TOUCH;
			texturePass = TUTORIAL_IMAGE_LIVE_TOUCH;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// LIVE, LIVE_SKILL, LIVE_STAR, THEME and GROUP_SELECT set only text. None of them appears
		// in the popup switch below, so they open the default type 5 popup without a button type.
		case eTUTORIAL_STEP.LIVE:
			str = TUTORIAL_TEXT_LIVE;
			break;
		case eTUTORIAL_STEP.LIVE_ETC:
			str = TUTORIAL_TEXT_LIVE_ETC;
			texturePass = TUTORIAL_IMAGE_LIVE_ETC;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.LIVE_SKILL:
			str = TUTORIAL_TEXT_LIVE_SKILL;
			break;
		case eTUTORIAL_STEP.LIVE_STAR:
			str = TUTORIAL_TEXT_LIVE_STAR;
			break;
		// From here, steps with a speaker build texturePass and textureName with one entry per
		// text page. Every entry holds the same tutorial member's photo and name for the selected
		// group. For example, RESULT has 2 pages, so it gets 2 identical photos and 2 identical
		// names.
		case eTUTORIAL_STEP.RESULT:
			str = TUTORIAL_TEXT_RESULT;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
 			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					// GetTutorialMember and GetText are called once per page, even though the
					// result is the same for every page of one call.
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			break;
		case eTUTORIAL_STEP.RESULT_RANK:
			str = TUTORIAL_TEXT_RESULT_RANK;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			break;
		case eTUTORIAL_STEP.RESULT_SCORE:
			str = TUTORIAL_TEXT_RESULT_SCORE;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			break;
		// LP, RETURN and MAIL first switch on their marker object in HomeMenuManager, then share
		// the type 9 popup path below with HOME, HOME_2 and SELNEZA.
		case eTUTORIAL_STEP.LP:
			str = TUTORIAL_TEXT_LP;
			m_themeCursorObj = GameObject.Find("HomeMenuManager");					//テーマカーソル
			m_themeCursorObj.GetComponent<HomeMenuManager>().DispTutorialLpObject(true);
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.RETURN:
			str = TUTORIAL_TEXT_RETURN;
			m_themeCursorObj = GameObject.Find("HomeMenuManager");					//テーマカーソル
			m_themeCursorObj.GetComponent<HomeMenuManager>().DispTutorialReturnObject(true);
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// THEME uses no images, names or button type, and it falls through to the default popup
		// type 5.
		case eTUTORIAL_STEP.THEME:
			str = TUTORIAL_TEXT_THEME;
			break;
		case eTUTORIAL_STEP.MAIL:
			str = TUTORIAL_TEXT_MAIL;
			m_themeCursorObj = GameObject.Find("HomeMenuManager");					//テーマカーソル
			m_themeCursorObj.GetComponent<HomeMenuManager>().DispTutorialMailObject(true);
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// APP_DESCRIPTION is the only step that sets popup to true. Its type 11 popup keeps the
		// tutorial background enabled, and it skips the background recolouring and the
		// createPopupBG flag.
		case eTUTORIAL_STEP.APP_DESCRIPTION:
			str = TUTORIAL_TEXT_APP_DESCRIPTION;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// loadingからホーム画面の場合、各リストのタブを選択する為情報を設定
			progress = new int[]{1,2};
			// progress and progressStep are index-paired: entry 0 is progress 1 with step 0, entry
			// 1 is progress 2 with step 3. They reach PopUpManager.SetTutorialProgress only in the
			// type 11 branch below.
			progressStep = new int[]{0,3};
			popup = true;

			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// FAVORITE sets its progress entry (3, step 1) only in the normal flow. When
		// g_isSkipTutorial is true, progress stays null and SetTutorialProgress is not called.
		case eTUTORIAL_STEP.FAVORITE:
			str = TUTORIAL_TEXT_FAVORITE;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// loadingからホーム画面の場合、各リストのタブを選択する為情報を設定
			if( !GameStateManager.g_isSkipTutorial )
			{
				progress = new int[]{3};
				progressStep = new int[]{1};
			}
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;

		// The five practice steps share one body and pick their page array by step. Only
		// LIVE_PRACTICE_HOME (progress 4) and LIVE_PRACTICE4 (progress 5, step 2) send progress.
		// PRACTICE1 to PRACTICE3 leave progress null.
		case eTUTORIAL_STEP.LIVE_PRACTICE_HOME:
		case eTUTORIAL_STEP.LIVE_PRACTICE1:
		case eTUTORIAL_STEP.LIVE_PRACTICE2:
		case eTUTORIAL_STEP.LIVE_PRACTICE3:
		case eTUTORIAL_STEP.LIVE_PRACTICE4:
			progress = null;
			if (num == eTUTORIAL_STEP.LIVE_PRACTICE_HOME) {
				progress = new int[]{4};
				// new int[1] gives a single 0, so this sends progress 4 with step 0.
				progressStep = new int[1];
				str = TUTORIAL_SIMPLIFY_LIVE_TRAINING_HOME;
			} else if (num == eTUTORIAL_STEP.LIVE_PRACTICE1) {
				str = TUTORIAL_SIMPLIFY_LIVE_TRAINING1;
			} else if (num == eTUTORIAL_STEP.LIVE_PRACTICE2) {
				str = TUTORIAL_SIMPLIFY_LIVE_TRAINING2;
			} else if (num == eTUTORIAL_STEP.LIVE_PRACTICE3) {
				str = TUTORIAL_SIMPLIFY_LIVE_TRAINING3;
			} else if (num == eTUTORIAL_STEP.LIVE_PRACTICE4) {
				progress = new int[]{5};
				progressStep = new int[]{2};
				str = TUTORIAL_SIMPLIFY_LIVE_TRAINING4;
			}
			// The arrays are sized after the branch, so each practice step gets as many photos and
			// names as its chosen text has pages. For example, TRAINING2 has 3 pages, so 3 of
			// each.
			texturePass = new string[str.Length];
			textureName = new string[str.Length];

			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// DASSFRONT sends progress 6 with step 1, while S_LESSON_FRONT below sends progress 6 with
		// step 0. The same progress number is reported at two points.
		case eTUTORIAL_STEP.DASSFRONT:
			str = TUTORIAL_TEXT_DASSFRONT;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// loadingからホーム画面の場合、各リストのタブを選択する為情報を設定
			progress = new int[]{6};
			progressStep = new int[]{1};
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// DASSEND shows TUTORIAL_TEXT_SELNEZA_END, not a text of its own, with the tutorial member
		// on each of its three pages.
		case eTUTORIAL_STEP.DASSEND:
			str = TUTORIAL_TEXT_SELNEZA_END;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// N_LESSON takes its four images from the prebuilt array and has no names. N_LESSON_END
		// next shows the tutorial member on its one page instead.
		case eTUTORIAL_STEP.N_LESSON:
			str = TUTORIAL_TEXT_N_LESSON;
			texturePass = TUTORIAL_IMAGE_N_LESSON;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.N_LESSON_END:
			str = TUTORIAL_TEXT_N_LESSON_END;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.S_LESSON_FRONT:
			str = TUTORIAL_TEXT_S_LESSON_FRONT;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// new int[1] gives step 0, so this reports progress 6, step 0.
			progress = new int[]{6};
			progressStep = new int[1];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.S_LESSON:
			str = TUTORIAL_TEXT_S_LESSON;
			texturePass = TUTORIAL_IMAGE_S_LESSON;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.S_LESSON_END:
			str = TUTORIAL_TEXT_S_LESSON_END;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// The end of the S lesson reports progress 7, step 0.
			progress = new int[]{7};
			progressStep = new int[1];

			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.SKILL_LESSON:
			str = TUTORIAL_TEXT_SKILL_LESSON;
			texturePass = TUTORIAL_IMAGE_SKILL_LESSON;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.UNIT_FRONT:
			str = TUTORIAL_TEXT_UNIT_FRONT;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.LIVE_END:
			str = TUTORIAL_TEXT_LIVE_END;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// LIVE_END sets progress 9 but leaves progressStep null. SetTutorialProgress therefore
			// receives a null step array for this step.
			progress = new int[]{9};
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.UNIT:
			str = TUTORIAL_TEXT_UNIT;
			texturePass = TUTORIAL_IMAGE_UNIT;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.UNIT_OTHER_SELECT:
			str = TUTORIAL_TEXT_UNIT_OTHER_SELECT;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.UNIT_END:
			str = TUTORIAL_TEXT_UNIT_END;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			// The end of the unit sequence reports progress 8, step 0.
			progress = new int[]{8};
			progressStep = new int[1];

			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.STAGE:
			str = TUTORIAL_TEXT_STAGE;
			texturePass = TUTORIAL_IMAGE_STAGE;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.JANKEN:
			str = TUTORIAL_TEXT_JANKEN;
			texturePass = TUTORIAL_IMAGE_JANKEN;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.TICKET:
			str = TUTORIAL_TEXT_TICKET;
			texturePass = TUTORIAL_IMAGE_TICKET;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.OWAKARE:
			str = TUTORIAL_TEXT_OWAKARE;
			texturePass = TUTORIAL_IMAGE_OWAKARE;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// INIT_INPUT, CHOICE_MEMBER and MEMBER_CONFIRM each show one page with the group's
		// tutorial member and a SELECT_SCREEN button, and send no progress.
		case eTUTORIAL_STEP.INIT_INPUT:
			str = TUTORIAL_TEXT_INIT_INPUT;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			break;
		case eTUTORIAL_STEP.NAME_CONFIRM:
			str = TUTORIAL_TEXT_NAME_CONFIRM;
			// In skip mode, the one-page skip text replaces the normal name-confirm text. Both
			// arrays are single pages built by Init.
			if( GameStateManager.g_isSkipTutorial )
			{
				// チュートリアルスキップ用に変更
				str = TUTORIAL_TEXT_SKIP_NAME_CONFIRM;
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
				// The formatted text is written back into the shared array, so the placeholder is
				// gone after the first call. A second NAME_CONFIRM before Init rebuilds the array
				// shows the earlier name. string.Format throws FormatException if the text holds
				// braces that are not a valid placeholder.
				str[i] = string.Format(str[i], GameStateManager.g_userName);
			}
			break;
		case eTUTORIAL_STEP.CHOICE_MEMBER:
			str = TUTORIAL_TEXT_CHOICEMEMBER;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			break;
		case eTUTORIAL_STEP.MEMBER_CONFIRM:
			str = TUTORIAL_TEXT_MEMBERCONFIRM;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			break;
		// EVENT_RANKING, LIVE_BONUS, SHINMITU, GROUP_EVENT and GROUP_CHANGE each pair their text
		// with the prebuilt image array and show no names. All of them use the type 6 popup.
		case eTUTORIAL_STEP.EVENT_RANKING:
			str = TUTORIAL_TEXT_EVENTRANKING;
			texturePass = TUTORIAL_IMAGE_EVENTRANKING;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.LIVE_BONUS:
			str = TUTORIAL_TEXT_LIVEBONUS;
			texturePass = TUTORIAL_IMAGE_LIVEBONUS;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.SHINMITU:
			str = TUTORIAL_TEXT_SHINMITU;
			texturePass = TUTORIAL_IMAGE_SHINMITU;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		case eTUTORIAL_STEP.GROUP_EVENT:
			str = TUTORIAL_TEXT_GROUP_EVENT;
			// 思い出シアター開催中の場合はテキスト差し替え
			if (GameStateManager.g_PreTheaterFlag) {
				// This writes into TUTORIAL_TEXT_GROUP_EVENT itself. The replacement page stays
				// even after g_PreTheaterFlag turns false, until Init rebuilds the array.
				str[0] = SystemGlobalText.Instance.GetText( 0, 605 );
			}
			texturePass = TUTORIAL_IMAGE_GROUP_EVENT;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// GROUP_SELECT sets only its one page of text and opens the default type 5 popup.
		case eTUTORIAL_STEP.GROUP_SELECT:
			str = TUTORIAL_TEXT_GROUP_SELECT;
			break;
		case eTUTORIAL_STEP.GROUP_CHANGE:
			str = TUTORIAL_TEXT_GROUP_CHANGE;
			texturePass = TUTORIAL_IMAGE_GROUP_CHANGE;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		// Each WELCOME step uses a fixed group's tutorial member and photo argument, not
		// g_selectedGroup. WELCOME_ALBETOR shows the ALBETOR member even if another group is
		// selected. Like NAME_CONFIRM, the user name is formatted into the shared array in place.
		case eTUTORIAL_STEP.WELCOME_PRIDELOR:
			str = TUTORIAL_TEXT_WELCOME_PRIDELOR;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
				textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				str[i] = string.Format(str[i], GameStateManager.g_userName);
			}
			break;
		case eTUTORIAL_STEP.WELCOME_ALBETOR:
			str = TUTORIAL_TEXT_WELCOME_ALBETOR;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
				textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				str[i] = string.Format(str[i], GameStateManager.g_userName);
			}
			break;
		case eTUTORIAL_STEP.WELCOME_TELREVIO:
			str = TUTORIAL_TEXT_WELCOME_TELREVIO;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
				textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				str[i] = string.Format(str[i], GameStateManager.g_userName);
			}
			break;
		case eTUTORIAL_STEP.WELCOME_TELNORA:
			str = TUTORIAL_TEXT_WELCOME_TELNORA;
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
				textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				str[i] = string.Format(str[i], GameStateManager.g_userName);
			}
			break;
		// SKIP_FAVORITE_BEFORE shows the tutorial member on its one page and, unlike FAVORITE,
		// sends no progress.
		case eTUTORIAL_STEP.SKIP_FAVORITE_BEFORE:
			str = TUTORIAL_TEXT_SKIP_FAVORITE_BEFORE;
			texturePass = new string[str.Length];
			textureName = new string[str.Length];
			for( int i = 0; i < str.Length; i++ )
			{
				if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_PRIDELOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMember(), 1 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMember() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_ALBETOR) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberALBETOR(), 100001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberALBETOR() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELREVIO) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELREVIO(), 200001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELREVIO() );
				} else if (GameStateManager.g_selectedGroup == SELECTED_GROUP.SELECTED_GROUP_TELNORA) {
					texturePass[i] = DataBase.GetMemberPhoto( SystemGlobalText.Instance.GetTutorialMemberTELNORA(), 300001 );
					textureName[i] = SystemGlobalText.Instance.GetText( 4, SystemGlobalText.Instance.GetTutorialMemberTELNORA() );
				}
			}
			buttonType = eBUTTON_TYPE.SELECT_SCREEN;
			break;
		}
		// チュートリアル用のポップアップ画面を表示
		switch(num)
		{
		// Steps with prebuilt image arrays all open popup type 6 with no extra background
		// handling.
		case eTUTORIAL_STEP.LIVE_TOUCH:
		case eTUTORIAL_STEP.N_LESSON:
		case eTUTORIAL_STEP.S_LESSON:
		case eTUTORIAL_STEP.SKILL_LESSON:
		case eTUTORIAL_STEP.UNIT:
		case eTUTORIAL_STEP.STAGE:
		case eTUTORIAL_STEP.JANKEN:
		case eTUTORIAL_STEP.TICKET:
		case eTUTORIAL_STEP.LIVE_ETC:
		case eTUTORIAL_STEP.OWAKARE:
		case eTUTORIAL_STEP.EVENT_RANKING:
		case eTUTORIAL_STEP.LIVE_BONUS:
		case eTUTORIAL_STEP.SHINMITU:
		case eTUTORIAL_STEP.GROUP_EVENT:
		case eTUTORIAL_STEP.GROUP_CHANGE:
			PopUpManager.Instance.Create(6,-1);
			break;
		// Home-screen steps open popup type 9 and remove its background right away, so the home
		// screen stays visible behind the HomeMenuManager markers turned on above.
		case eTUTORIAL_STEP.HOME:
		case eTUTORIAL_STEP.HOME_2:
		case eTUTORIAL_STEP.SELNEZA:
		case eTUTORIAL_STEP.LP:
		case eTUTORIAL_STEP.RETURN:
		case eTUTORIAL_STEP.MAIL:
			PopUpManager.Instance.Create(9,-1);
			PopUpManager.Instance.DestroyPopUpBG();
			break;
		// シンプル用
		case eTUTORIAL_STEP.LIVE_START:
		// Every step with a speaker portrait or a progress marker opens popup type 11 with the
		// tutorial background enabled. The block below then decides whether to swap it for a
		// tinted popup background.
		case eTUTORIAL_STEP.LIVE_SCORE:
		case eTUTORIAL_STEP.INIT_INPUT:
		case eTUTORIAL_STEP.CHOICE_MEMBER:
		case eTUTORIAL_STEP.NAME_CONFIRM:
		case eTUTORIAL_STEP.MEMBER_CONFIRM:
		case eTUTORIAL_STEP.RESULT:
		case eTUTORIAL_STEP.RESULT_RANK:
		case eTUTORIAL_STEP.RESULT_SCORE:
		case eTUTORIAL_STEP.LIVE_ICON:
		case eTUTORIAL_STEP.LIVE_LIVE_START:
		case eTUTORIAL_STEP.LIVE_MENTAL:
		case eTUTORIAL_STEP.LIVE_END:
		case eTUTORIAL_STEP.N_LESSON_END:
		case eTUTORIAL_STEP.S_LESSON_FRONT:
		case eTUTORIAL_STEP.S_LESSON_END:
		case eTUTORIAL_STEP.UNIT_FRONT:
		case eTUTORIAL_STEP.UNIT_OTHER_SELECT:
		case eTUTORIAL_STEP.UNIT_END:
		case eTUTORIAL_STEP.WELCOME_PRIDELOR:
		case eTUTORIAL_STEP.WELCOME_ALBETOR:
		case eTUTORIAL_STEP.WELCOME_TELREVIO:
		case eTUTORIAL_STEP.WELCOME_TELNORA:
		case eTUTORIAL_STEP.LIVE_PRACTICE_HOME:
		case eTUTORIAL_STEP.LIVE_PRACTICE1:
		case eTUTORIAL_STEP.LIVE_PRACTICE2:
		case eTUTORIAL_STEP.LIVE_PRACTICE3:
		case eTUTORIAL_STEP.LIVE_PRACTICE4:
		case eTUTORIAL_STEP.APP_DESCRIPTION:
		case eTUTORIAL_STEP.FAVORITE:
		case eTUTORIAL_STEP.DASSFRONT:
		case eTUTORIAL_STEP.DASSEND:
		case eTUTORIAL_STEP.SKIP_FAVORITE_BEFORE:
			PopUpManager.Instance.Create(11,-1);
			PopUpManager.Instance.SetTutorialBG(true);
			// For every type 11 step except APP_DESCRIPTION, the tutorial background is turned off
			// and replaced by the shared popup background in a tinted colour. The background is
			// created first if PopUpManager has none.
			if (popup == false) {
				PopUpManager.Instance.TutorialBGNoEnable();
				if (PopUpManager.Instance.m_popUpBG == null ) {
					PopUpManager.Instance.CreatePopUpBG();
				}
				// Starts as opaque black. If no sprite named "common_pop_bg_00" is found,
				// ChangePopUpBGColor receives black.
				Color tmpColor = Color.black;
				foreach( GameObject o in ((GameObject)PopUpManager.Instance.m_popUpBG).GetAllCommponent<UISprite>() )
				{
					UISprite sprite;
					sprite = (UISprite)o.GetComponent<UISprite>();
					// When a sprite with this name is found, its colour is kept with half its
					// alpha, for example alpha 0.8 becomes 0.4. If several sprites share the name,
					// the last one in the list decides the colour.
					if(sprite.name == "common_pop_bg_00")	// 小ウィンドウ時
					{
						tmpColor = sprite.color;
						tmpColor = new Color(tmpColor.r, sprite.color.g, sprite.color.b,sprite.color.a *0.5f);
					}
				}
				PopUpManager.Instance.ChangePopUpBGColor(tmpColor);
				// Setting the flag lets Update remove this background later, once
				// PopUpManager.IsPopUpData() returns 1.
				createPopupBG = true;
			}
			// Only type 11 popups get progress, and only when the step set it. progressStep may
			// still be null here, as for LIVE_END.
			if ( progress != null ) {
				PopUpManager.Instance.SetTutorialProgress(progress, progressStep);
			}
			break;
		// Default popup type 5 covers every step not listed above: SELECT, THEME, LIVE,
		// LIVE_SKILL, LIVE_STAR, GROUP_SELECT, and INIT, CREATE and FIRST_UNIT with their starting
		// letters.
		default:
			PopUpManager.Instance.Create(5,-1);
			break;
			
		}
		
		//表示文章代入
		PopUpManager.Instance.ChangeLabel(str);
		//テクスチャが入っていたら表示させるメンバーの変更をする
		if(texturePass != null )
		{
			// Content is pushed after the popup is created, so each call acts on the popup just
			// opened. Images and names are sent only when the step built them, leaving the popup's
			// own defaults otherwise.
			PopUpManager.Instance.ChangeImage(texturePass);
		}
		if (textureName != null) {
			PopUpManager.Instance.ChangeName(textureName);
		}
		// A NONE button type leaves the popup's own button setup unchanged.
		if( buttonType != eBUTTON_TYPE.NONE )
		{
			PopUpManager.Instance.ChangeButtonType(buttonType);
		}
	}

	/// <summary>
	/// Forwards the delay to PopUpManager, which applies it to the current popup. Call it after
	/// StartTutorial if the delay should affect the popup just opened.
	/// </summary>
	public void SetIgnoreTouchTime(float time) {
		PopUpManager.Instance.SetIgnoreTouchTime(time);
	}
	public void SetCenterName(int id) {
		// Fills placeholders {0} and {1} in HOME's first page with the name text for id from table
		// 4, writing the result back into the array. After one call no placeholders remain, so
		// later calls change nothing until Init rebuilds the array. It must run after Init and
		// before StartTutorial(HOME).
		TUTORIAL_TEXT_HOME[0] = string.Format(TUTORIAL_TEXT_HOME[0], SystemGlobalText.Instance.GetText( 4, id),SystemGlobalText.Instance.GetText( 4, id));
	}
}
