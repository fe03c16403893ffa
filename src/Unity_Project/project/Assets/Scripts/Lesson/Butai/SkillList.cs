/*
 * Shows a unit's skills as paged lists, one grid per category and 20 entries per page. Update runs
 * a state machine. LOAD uses a preset m_skillList or requests one by m_base_id, and LOADWAIT polls
 * the network manager. MAIN follows the active Content tab, keeps m_pageNum in range and updates
 * the buttons, label and scrollbar. CreateSkillList rebuilds every grid for the current page and
 * refreshes m_pagemax and m_skill_id. NextPage and BeforePage only shift the page and rebuild, so
 * Start must have allocated the tables first.
 */
using UnityEngine;

public class SkillList : MonoBehaviour {
	public GameObject[] ContentGrid;
	public GameObject[] Content;
	public int[] m_sortingSkill;
	
	public enum e_STEP
	{
		eSTEP_NONE = 0,
		
		eSTEP_LOAD ,		// 初期化
		eSTEP_LOADWAIT,		// データ読み込み待ち
		
		eSTEP_MAIN ,		// メイン
		eSTEP_END ,			// 終了
	};
	public e_STEP				m_step;
	public int					m_base_id;
	public stSkillDataInfo[]	m_skillList;
	public GameObject			m_skillcontentPrefab;

	public int					m_pageNum;
	public int[]				m_pagemax;

	public UILabel				m_pagelabel;
	public UIButton				m_nextbtn;
	public UIButton				m_beforebtn;

	public GameObject[]			m_contentobj;
	public UIScrollBar[]		m_scrollbar;

	public int					m_skillType;
	public int[]				m_skill_id;
	public GameObject			m_tab1;


	void SetSortingNumber()
	{
		// Maps m_EffectType to a ContentGrid index: types 0, 1, 5, 6, 8, 9 and 10 go to grid 0,
		// type 2 to 1, 3 to 2, 7 to 3 and 4 to 4. CreateSkillList skips types of 11 or more, and
		// ContentGrid needs at least five entries.
		m_sortingSkill = new int[11];
		
		m_sortingSkill[1] = 0;
		m_sortingSkill[2] = 1;
		m_sortingSkill[3] = 2;
		m_sortingSkill[4] = 4;
		m_sortingSkill[5] = 0;
		m_sortingSkill[6] = 0;
		m_sortingSkill[7] = 3;
		m_sortingSkill[8] = 0;
		m_sortingSkill[9] = 0;
		m_sortingSkill[10] = 0;
		

	}
	void Start () {
		SetSortingNumber();
		// Holds 20 entries per grid, the most CreateSkillList creates for one page.
		m_contentobj = new GameObject[ContentGrid.Length*20];
		m_pagemax = new int[ContentGrid.Length];


	}

	void Update () {

		switch (m_step) {
		default:
		case e_STEP.eSTEP_NONE:
			break;
		case e_STEP.eSTEP_LOAD:
			// スキルリストの取得開始
			m_scrollbar[0].value =0.0f;
			m_pageNum =0;
			m_tab1.SendMessage("OnClick");
			// If there is neither a list nor a nonzero m_base_id, the step stays at LOAD and this
			// branch repeats every frame.
			if (m_skillList != null ) {
				
				CreateSkillList();
				m_step = e_STEP.eSTEP_MAIN;
			}
			else if (m_base_id != 0 ) {
				// センターIDからスキル取得
				
				Lesson_NW_Manager.GetInst().RequestSkillList(m_base_id);
				m_step =e_STEP.eSTEP_LOADWAIT;
			}
			break;
		case e_STEP.eSTEP_LOADWAIT:
			// 獲得待ち
			if(Lesson_NW_Manager.GetInst().IsAccessEnd()){
				m_skillList = Lesson_NW_Manager.GetInst().GetSkillList();
				CreateSkillList();
				m_step = e_STEP.eSTEP_MAIN;
			}
			break;
		case e_STEP.eSTEP_MAIN:
			// メイン処理
			int t_skillnum =GetNowContent();
			//ページの状態によって再作成を行う
			if(m_skillType != t_skillnum){
				m_skillType = t_skillnum;
				m_scrollbar[m_skillType].value = 0.0f;
				if(m_pageNum != 0){
					m_pageNum = 0;
					CreateSkillList();
				}
			}

			//前のページがしっかり動くか
			if(m_pageNum == 0){
				m_beforebtn.enabled = false;
			}
			else if(m_pageNum < 0){
				m_pageNum =0;
				CreateSkillList();
			}else{
				m_beforebtn.enabled = true;
			}
			
			// m_pagemax holds the last zero-based page, so a page past it, for example after
			// NextPage at the end, is pulled back and rebuilt.
			if(m_pagemax[t_skillnum] == m_pageNum){
				m_nextbtn.enabled = false;
			}
			else if(m_pagemax[t_skillnum] < m_pageNum){
				m_pageNum = m_pagemax[t_skillnum];
				CreateSkillList();
			}else{
				m_nextbtn.enabled = true;
			}
			
			// Shows one-based, two-digit numbers: page 0 with pagemax 2 gives "01/03".
			m_pagelabel.text = (m_pageNum+1).ToString("D2")+"/"+(m_pagemax[t_skillnum]+1).ToString("D2");

			// m_skill_id holds the per-grid skill counts from CreateSkillList, so an empty
			// category hides its scrollbar.
			m_scrollbar[m_skillType].gameObject.SetActive(m_skill_id[m_skillType] > 0);
			break;
			case e_STEP.eSTEP_END:
			gameObject.SetActive (false);
			break;

		}
	}

	void CreateSkillList(){
		int[] t_skillnum = new int[ContentGrid.Length];
		//ページ分のコンテンツ作成
		int t_crrenft_num = 0;
		// Destroys the previous page's entries before building the new page.
		for(int k =0;k < ContentGrid.Length*20;k++){
			if(m_contentobj[k] != null){
				Object.Destroy(m_contentobj[k]);
			}
		}
		//カウント用の初期化
		for(int i = 0;i <t_skillnum.Length;i++){
			t_skillnum[i] = 0;
		}
		
		
		
		
		//スキル数とインデックスの作成
		if (m_skillList != null) {
			
			for(int i = 0 ;i < m_skillList.Length;i++){

				if(m_skillList[i].m_EffectType >= m_sortingSkill.Length){
					continue;
				}

				//スキルナンバーでのソート
				int j = m_sortingSkill[m_skillList[i].m_EffectType];


                //条件に合えばスキルをコンテンツに登録
                if (m_pageNum * 20 <= t_skillnum[j]
					&&  (m_pageNum + 1) * 20 > t_skillnum[j])
                {
					GameObject t_skillobj = GameObject.Instantiate(m_skillcontentPrefab,Vector3.zero,Quaternion.identity) as GameObject;

					t_skillobj.transform.parent = ContentGrid[j].transform;
					t_skillobj.transform.localScale = Vector3.one;
					t_skillobj.transform.localPosition = Vector3.zero;
					// Rows are 170 units apart, starting at y 13: position 21 on page 1 gives 1 *
					// -170 + 13 = -157.
					t_skillobj.transform.localPosition = new Vector3(0,t_skillnum[j] % 20 *-170.0f+13.0f,0);
					t_skillobj.GetComponent<SkillContent>().m_skill_name.text = 
                        DataBase.GetSkillName( 0
                                               ,m_skillList[i].m_skillEffect
                                               ,m_skillList[i].m_skillTrigger);


					t_skillobj.GetComponent<SkillContent>().m_skill_info.text 
                        = DataBase.GetSkillDeteil( 0
                                                   , m_skillList[i].m_skillEffect
                                                   , m_skillList[i].m_skillTrigger);
					
					m_contentobj[t_crrenft_num] = t_skillobj;
					t_crrenft_num++;
				}

				t_skillnum[j]++;

			}
		}
		
		//コンテンツ管理変数の作成とスキルリストの取得
		for(int i = 0 ;i < t_skillnum.Length;i++){
            // Gives the last page index per grid: 45 skills give ceil(2.25) - 1 = 2, and an empty
            // grid gives -1, which is clamped to 0.
            m_pagemax[i] = (int)Mathf.Ceil((float)(t_skillnum[i]) / 20.0f) -1;
            if(m_pagemax[i] < 0)
            {
                m_pagemax[i] = 0;
            }
        }

		m_skill_id = t_skillnum;
	}

	public int GetNowContent(){
		// Returns the first active Content index, or 0 if none is active. Indexes must line up
		// with ContentGrid, m_pagemax and m_scrollbar.
		for(int i = 0;i < Content.Length;i++){
			if(Content[i].activeSelf){
				return i;
			}
		}
		return 0;
	}

	public void NextPage(){
		// There is no range check here; MAIN clamps m_pageNum on the next frame.
		m_pageNum++;
		CreateSkillList();
		int t_skillnum = GetNowContent();
		m_scrollbar[m_skillType].value = 0.0f;
	}
	
	public void BeforePage(){
		m_pageNum--;
		CreateSkillList();
		int t_skillnum = GetNowContent();
		m_scrollbar[m_skillType].value = 0.0f;
	}
}
