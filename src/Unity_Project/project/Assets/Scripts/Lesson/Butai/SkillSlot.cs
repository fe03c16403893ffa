/*
 * Plays a three-reel slot animation that lands on a unit's skill trigger, duration and effect.
 * SetData starts the Update state machine, which loads the skill list if needed, builds the reels
 * in CreateSlot, waits for a tap, spins up to m_max_speed, then stops the left, center and right
 * reels in turn. MoveSlot scrolls each reel's SlotItem array through the shared per-reel state in
 * m_move_num, m_movepos and m_stop_num. The targets in m_stop_num come from CreateSlotItem.
 * eSTEP_DELETE tears everything down.
 */
using UnityEngine;

public class SkillSlot : MonoBehaviour {

	public enum e_STEP
	{
		eSTEP_NONE = 0,
		
		eSTEP_LOAD ,		// 初期化
		eSTEP_LOADWAIT,		// データ読み込み待ち
		eSTEP_CREATE ,		// スロットの作成
		eSTEP_WAIT ,		// スロットスタート待ち
		eSTEP_MAIN ,		// メイン
		eSTEP_STOP ,		// 	スロット停止処理
		eSTEP_END ,			// 終了
		eSTEP_DELETE ,		// 全体削除
	};


	public e_STEP			m_step;

	public enum e_STOPSTEP
	{
		eSTEP_LEFT = 0,
		eSTEP_CENTER,
		eSTEP_RIGHT,
		eSTEP_END,
	};
	public e_STOPSTEP		m_stopStep;

	
	public GameObject		m_reel_content_prefab;
	public SlotItem [] m_slotitem_left;
	public SlotItem [] m_slotitem_center;
	public SlotItem [] m_slotitem_right;
	
	public GameObject m_slotreel_left;
	
	public GameObject m_slotreel_center;

	public GameObject m_slotreel_right;
	public int				m_base_id;
	public stSkillDataInfo[]	m_skillList;
	private UnitParameter m_baseDispParameter;

	/// <summary>
	/// Per reel, the index of the item shown in the top slot; MoveSlot advances it and wraps it.
	/// </summary>
	public int[]			m_move_num;
	/// <summary>
	/// Per reel, the index the reel must stop on. CreateSlotItem sets it and ChangePanel may move
	/// it.
	/// </summary>
	public int[]			m_stop_num;
	public float			m_time;

	public float			m_waittime =1.0f;
	public float			m_first_speed =50.0f;
	/// <summary>
	/// Per reel, the scroll offset within one 120-unit item; MoveSlot keeps it below 120.
	/// </summary>
	public float[]			m_movepos;
	public float			m_max_speed = 2000.0f;
	public float			m_min_speed = 1500.0f;
	public float			m_slot_speed;
	public float			m_up_speed = 1500.0f;
	public float			m_down_speed = 200.0f;
	public float			m_stop_speed =120.0f;
	public bool				isstart;

	public GameObject		m_StartText;

	public float			m_nextstop_time =0.5f;
	public float			m_change_time = 10.0f;
	public bool				m_slowstop=false;

	public ParticleSystem[] m_left_Particle;
	public ParticleSystem[] m_center_Particle;
	public ParticleSystem[] m_right_Particle;

	public float			m_end_time =3.0f;

	public int				SE_num;
	public float			m_SlotSE_volume = 2.0f;
	public Animator[]		m_slotAnim;

	/// <summary>
	/// Toggled on every spinning frame. MoveSlot moves only while it is true, so the reels advance
	/// on every other frame.
	/// </summary>
	public bool				m_move_flag;

	void Start () {

	}
	
	void Update () {

		switch (m_step) {
		default:
		case e_STEP.eSTEP_NONE:
			//待ち
			break;
		case e_STEP.eSTEP_LOAD:
			//ロードスタート
			if(m_skillList == null)
			{
				Lesson_NW_Manager.GetInst().RequestSkillList(m_base_id);
			
				m_step = e_STEP.eSTEP_LOADWAIT;
			}else{
				m_step = e_STEP.eSTEP_CREATE;

			}
			break;

		case e_STEP.eSTEP_LOADWAIT:
			if( Lesson_NW_Manager.GetInst().IsAccessEnd()){
				m_skillList = Lesson_NW_Manager.GetInst().GetSkillList();
				m_step = e_STEP.eSTEP_CREATE;
			}
			break;

		case e_STEP.eSTEP_CREATE:
			//スロットの作成
			CreateSlot();
			m_step = e_STEP.eSTEP_WAIT;
			m_StartText.SetActive(true);
			
			m_StartText.animation["lesson_skill_slot"].wrapMode = WrapMode.Loop;
			break;

		case e_STEP.eSTEP_WAIT:
			//スタート待ち
			if(Input.touchCount ==1 || Input.GetMouseButtonDown(0)){

				SE_num = SoundManager.Instance.PlaySE_Num(14, true,m_SlotSE_volume);
				
				m_step = e_STEP.eSTEP_MAIN;
				m_StartText.SetActive(false);
				m_slot_speed = m_first_speed;
				m_time = 0.0f;
			}
			break;

		case e_STEP.eSTEP_MAIN:
			//スロットメイン

			SoundManager.Instance.VolumeSE_num(SE_num, m_SlotSE_volume);

			m_move_flag = !m_move_flag;

			// Speed rises by m_up_speed per second from m_first_speed; with the defaults, 50 +
			// 1500 * t reaches 2000 after 1.3 s. The reels then spin at full speed for m_waittime
			// seconds before stopping begins.
			if(m_slot_speed >= m_max_speed){
				MoveSlot(m_slotitem_left,0,m_max_speed,false);
				MoveSlot(m_slotitem_center,1,m_max_speed,false);
				MoveSlot(m_slotitem_right,2,m_max_speed,false);

				m_time += Time.deltaTime;
				
				if(m_waittime <= m_time){

					m_stopStep = e_STOPSTEP.eSTEP_LEFT;
					m_step = e_STEP.eSTEP_STOP;
					m_slot_speed = m_max_speed;

					m_time = 0;
				}
			}else{
				m_slot_speed +=m_up_speed * Time.deltaTime;

				MoveSlot(m_slotitem_left,0,m_slot_speed,false);
				MoveSlot(m_slotitem_center,1,m_slot_speed,false);
				MoveSlot(m_slotitem_right,2,m_slot_speed,false);
			}
			
			break;

		case e_STEP.eSTEP_STOP:

			m_move_flag = !m_move_flag;

			m_time += Time.deltaTime;
			
			// m_time is reset each time a reel stops, so the next reel can land only after
			// m_nextstop_time has passed.
			bool t_second_stopflag = m_time >= m_nextstop_time ? true:false;

			//左停止
			switch(m_stopStep){

				// 左スロット停止処理
			case e_STOPSTEP.eSTEP_LEFT:

				SoundManager.Instance.VolumeSE_num(SE_num, m_SlotSE_volume);
				
				MoveSlot(m_slotitem_center,1,m_max_speed,false);
				MoveSlot(m_slotitem_right,2,m_max_speed,false);
				// Lowers speed by m_down_speed per second until it reaches m_min_speed, then holds
				// it there. Reels not yet stopping keep m_max_speed.
				m_slot_speed = m_slot_speed <= m_min_speed ? m_min_speed : m_slot_speed = m_slot_speed - m_down_speed * Time.deltaTime;
				// After m_change_time seconds, ChangePanel moves the target item closer so the
				// reel reaches it sooner.
				if(m_time > m_change_time){ChangePanel( m_slotitem_left,0);}
				// MoveSlot returns true only on the frame the reel lands; the next reel then
				// starts again from m_max_speed.
				if(MoveSlot(m_slotitem_left,0,m_slot_speed,t_second_stopflag,m_left_Particle)){
					m_stopStep = e_STOPSTEP.eSTEP_CENTER;
					m_time = 0.0f;
					m_slot_speed = m_max_speed;

					m_slotAnim[0].gameObject.SetActive(true);

				}
				break;

			//　真ん中停止時
			case e_STOPSTEP.eSTEP_CENTER:

				SoundManager.Instance.VolumeSE_num(SE_num, m_SlotSE_volume);

				MoveSlot(m_slotitem_right,2,m_max_speed,false);

				m_slot_speed = m_slot_speed <= m_min_speed ? m_min_speed : m_slot_speed = m_slot_speed - m_down_speed * Time.deltaTime;
				if(m_time > m_change_time){ChangePanel( m_slotitem_center,1);}
				if(MoveSlot(m_slotitem_center,1,m_slot_speed,t_second_stopflag,m_center_Particle)){
					m_stopStep = e_STOPSTEP.eSTEP_RIGHT;
					m_time = 0.0f;
					m_slot_speed = m_max_speed;

					m_slotAnim[1].gameObject.SetActive(true);

				}
				break;

			//右ストップ時
			case e_STOPSTEP.eSTEP_RIGHT:

				SoundManager.Instance.VolumeSE_num(SE_num, m_SlotSE_volume);

				m_slot_speed = m_slot_speed <= m_min_speed ? m_min_speed : m_slot_speed = m_slot_speed - m_down_speed * Time.deltaTime;
				if(m_time > m_change_time){ChangePanel( m_slotitem_right,2);}
				// The last stop ends the looping sound and restarts m_time for the m_end_time
				// wait.
				if(MoveSlot(m_slotitem_right,2,m_slot_speed,t_second_stopflag,m_right_Particle)){
					SoundManager.Instance.StopSE_num(SE_num);
					m_stopStep = e_STOPSTEP.eSTEP_END;

					m_slotAnim[2].gameObject.SetActive(true);
					m_time = 0;

				}
				break;

			case e_STOPSTEP.eSTEP_END:
				m_time += Time.deltaTime;
				if(m_time >= m_end_time){
					m_step = e_STEP.eSTEP_END;
				}
				break;
			}


			break;


		// eSTEP_END has no case of its own and idles in the default branch until m_step becomes
		// eSTEP_DELETE. Each particle array needs at least six entries here.
		case e_STEP.eSTEP_DELETE:

			for(int j = 0;j < 6;j++){
				m_left_Particle[j].gameObject.SetActive(false);
				m_center_Particle[j].gameObject.SetActive(false);
				m_right_Particle[j].gameObject.SetActive(false);
			}

			//個別のオブジェクトの削除
			for(int i = 0; i < m_slotitem_left.Length;i++){
				Object.Destroy(m_slotitem_left[i].gameObject);
			}

			for(int i = 0; i < m_slotitem_center.Length;i++){
				Object.Destroy(m_slotitem_center[i].gameObject);
			}

			for(int i = 0; i < m_slotitem_right.Length;i++){
				Object.Destroy(m_slotitem_right[i].gameObject);
			}

			m_slotAnim[0].gameObject.SetActive(false);
			m_slotAnim[1].gameObject.SetActive(false);
			m_slotAnim[2].gameObject.SetActive(false);


			// Replaces the arrays so they no longer refer to the destroyed items.
			m_slotitem_left = new SlotItem[0];
			m_slotitem_center = new SlotItem[0];
			m_slotitem_right = new SlotItem[0];
			
			//オブジェクトの削除
			gameObject.SetActive(false);

			break;

		}
	}

	// スロットデータの取得
	public void SetData(UnitParameter t_base,int t_id,stSkillDataInfo[] skillList = null){

		m_baseDispParameter = t_base;
		m_base_id = t_id;
		m_skillList = skillList;
		// Starts the state machine; a null skillList makes LOAD request one by t_id.
		m_step = e_STEP.eSTEP_LOAD;
	}

	public void CreateSlot(){ 
		
		// 停止時間とリール数の初期化
		m_stop_num = new int[ 3 ];
		// The new arrays start every stop target at 0, so a reel with no item matching the base
		// parameter stops on index 0.
		m_move_num = new int[ 3 ];

		// オブジェクトの作成
		m_movepos = new float[ 3 ];
		m_slotitem_left   = CreateSlotItem( m_slotitem_left , m_slotreel_left, 0 );
		m_slotitem_center = CreateSlotItem( m_slotitem_center, m_slotreel_center,  1 );
		m_slotitem_right  = CreateSlotItem( m_slotitem_right , m_slotreel_right, 2 );

		// 移動数
		m_move_num[ 0 ] = Random.Range( 0, m_slotitem_left.Length );
		m_move_num[ 1 ] = Random.Range( 0, m_slotitem_center.Length );
		m_move_num[ 2 ] = Random.Range( 0, m_slotitem_right.Length );

		// With the flag set and speed 0, these calls only lay out the first four items of each
		// reel from random start indexes.
		m_move_flag = true;
		
		// スロットの移動処理
		MoveSlot( m_slotitem_left,  0, 0.0f );
		MoveSlot( m_slotitem_center,1, 0.0f );
		MoveSlot( m_slotitem_right ,2, 0.0f );

		for(int i = 0;i < m_left_Particle.Length;i++){
			// Render queue 4000 draws the particles after materials with lower queue values.
			m_left_Particle[i].gameObject.renderer.material.renderQueue = 4000;
		}

		for(int i = 0;i < m_center_Particle.Length;i++){
			m_center_Particle[i].gameObject.renderer.material.renderQueue = 4000;
		}

		for(int i = 0;i < m_right_Particle.Length;i++){
			m_right_Particle[i].gameObject.renderer.material.renderQueue = 4000;
		}
	}

	//スロットのオブジェクトの作成
	public SlotItem[] CreateSlotItem(SlotItem [] t_slotitem,GameObject t_parent,int t_slot_num){ 
		// Reserves at least four slots, because MoveSlot always shows four items.
		int t_slot_item_num = m_skillList.Length <= 4 ? 4:m_skillList.Length;
		//レイアウトの計算（リールの位置を取得）
		int  t_layout_num = 0;
		int  t_num = 0;
		bool t_flag = true;
		SlotItem[] t_return_slotitem = new SlotItem[t_slot_item_num];

		for(int i =0;i < m_skillList.Length;i++){

			t_flag = true;
			//レイアウトのイベント検索
			//0トリガーの番号表示・1中央の番号表示・2左右の番号表示
			if(t_slot_num ==0){
				// Keys use the same formulas as m_num in SlotItem.SetData, which the duplicate
				// check compares against. Trigger type 3 with value 12 gives 30012.
				t_num = m_skillList[i].m_TriggerType * 10000 + m_skillList[i].m_TriggerValue;
			}else if(t_slot_num ==1){
				t_num = m_skillList[i].m_Designed_Time;
			}else{
				t_num = m_skillList[i].m_EffectType * 1000000 +m_skillList[i].m_EffectValue;
			}

			// A skill whose key is already on the reel adds no item, but it can still point the
			// stop target at the existing item.
			for(int j =0;j < t_layout_num ;j++){
				if(t_num == t_return_slotitem[j].m_num){
					t_flag = false;

					if(t_slot_num == 0 &&  m_baseDispParameter.skillTrigger == m_skillList[i].m_skillTrigger){
						m_stop_num[ 0 ] = j;
						
					}else if(t_slot_num == 1 &&  m_baseDispParameter.skillEffect == m_skillList[i].m_skillEffect){
						m_stop_num[ 1 ] = j; 

					}else if(t_slot_num == 2 &&  m_baseDispParameter.skillEffect == m_skillList[i].m_skillEffect){
						m_stop_num[ 2 ] = j;
					}
				}
				
			}
			//重複なしに
			if(t_flag){


				//オブジェクトの作成
				GameObject t_obj = GameObject.Instantiate(m_reel_content_prefab, Vector3.zero,Quaternion.identity) as GameObject;

				t_obj.transform.parent = t_parent.transform;
				t_obj.transform.localScale = Vector3.one;
				t_obj.transform.localPosition = Vector3.zero;
				t_obj.transform.localPosition = new Vector3(0,500,0);

				t_obj.GetComponent<SlotItem>().SetData(t_slot_num,m_skillList[i]);
				t_return_slotitem[t_layout_num] = t_obj.GetComponent<SlotItem>();

				// Reel 0 stops on the item matching the base trigger, and reels 1 and 2 both match
				// the base skillEffect.
				if(t_slot_num == 0 &&  m_baseDispParameter.skillTrigger == m_skillList[i].m_skillTrigger){
					m_stop_num[ 0 ] = t_layout_num;
				}else if(t_slot_num == 1 &&  m_baseDispParameter.skillEffect == m_skillList[i].m_skillEffect){
					m_stop_num[ 1 ] = t_layout_num; 
				}else if(t_slot_num == 2 &&  m_baseDispParameter.skillEffect == m_skillList[i].m_skillEffect){
					m_stop_num[ 2 ] = t_layout_num;
				}

				t_layout_num++;
			}
		}
		
		// コンテンツ数が４枚に満たなかった際に補完作成を行う
		if(t_layout_num < 4){
			int t_content_num = 0;
			for(int i = t_layout_num;i < 4;i++){
				
				GameObject t_obj = GameObject.Instantiate(m_reel_content_prefab, Vector3.zero,Quaternion.identity) as GameObject;
				
				t_obj.transform.parent = t_parent.transform;
				t_obj.transform.localScale = Vector3.one;
				t_obj.transform.localPosition = Vector3.zero;
				t_obj.transform.localPosition = new Vector3(0,500,0);
				
				t_obj.GetComponent<SlotItem>().SetData(t_slot_num,m_skillList[t_content_num]);
				t_return_slotitem[t_layout_num] = t_obj.GetComponent<SlotItem>();
				
				
				t_layout_num++;
				t_content_num++;
				if(t_content_num >= m_skillList.Length){
					t_content_num -=m_skillList.Length;
				}
			}
		}

		// Trims the result to the items actually created.
		t_slotitem = new SlotItem[t_layout_num];
		for(int i = 0;i < t_layout_num;i++){
			t_slotitem[i] = t_return_slotitem[i];
		}

		
		return t_slotitem;
	}

	// スロットの更新処理
	public bool MoveSlot(SlotItem[] items,int slotnum,float t_speed = 300.0f,bool stopflag = false,ParticleSystem[] t_stoppartical = null){
		bool t_flag = false;
		float t_itemsize = 120.0f;
		if(m_move_flag){
			m_movepos[slotnum] +=t_speed * Time.deltaTime;

			// アイテムの移動処理
			while(m_movepos[slotnum] >= t_itemsize)
			{
				m_movepos[slotnum] -=t_itemsize;
				items[m_move_num[slotnum]].transform.localPosition = new Vector3(0,500,0);
				m_move_num[slotnum]++;
				if(m_move_num[slotnum] >= items.Length){
					m_move_num[slotnum] -=items.Length;
				}
			}

			if(stopflag){
				// Index of the item in the second slot, wrapped: top index 9 of 10 items gives 0.
				int t_plus = m_move_num[slotnum]+1 < items.Length  ? m_move_num[slotnum]+1 : m_move_num[slotnum] + 1 - items.Length;

				// 低速停止がfalseの場合通常停止処理
				if(!m_slowstop && m_movepos[slotnum] <= 80.0f && t_plus == m_stop_num[slotnum]){

					SoundManager.Instance.PlaySE(EnSE.WipeMove);

					m_movepos[slotnum] =0;
					t_flag = true;
					
					for(int i = 0;i < t_stoppartical.Length;i++){
						t_stoppartical[i].gameObject.SetActive(true);
					}
				} //低速停止時
				else if(m_slowstop && m_slot_speed <= m_stop_speed && m_movepos[slotnum] <= 80.0f && t_plus == m_stop_num[slotnum] ){

					SoundManager.Instance.PlaySE(EnSE.WipeMove);
					m_movepos[slotnum] =0;
					t_flag = true;

					for(int i = 0;i < t_stoppartical.Length;i++){
						t_stoppartical[i].gameObject.SetActive(true);
					}
				}
			}

			//アイテムの表示更新
			for(int i = 0;i < 4;i++){
				int j = m_move_num[slotnum] +i;
				if(j >= items.Length){
					j -=items.Length;
				}
				
				items[j].gameObject.SetActive(true);
				items[j].transform.localPosition =new Vector3(0,(-t_itemsize - m_movepos[slotnum] -10.0f+ t_itemsize*i),0);
			}
		}
		return t_flag;
	}

	// numは変更したいリール数
	public void ChangePanel(SlotItem[] item,int num){

		// Does nothing if the target lies between the top index and four past it, or if that
		// window runs past the array end and the target is below 4. Otherwise the target swaps
		// with the item at top index + 4, the first item not shown. With 10 items, top 2 and
		// target 8, it swaps with 6, and the next call leaves it.
		if(m_move_num[ num ]+4 >= m_stop_num[ num ] && m_move_num[ num ] <= m_stop_num[ num ]
		   ||m_move_num[ num ]+4 >= item.Length && m_stop_num[ num ] < 4){
		}else{

			int p = m_move_num[ num ]+4 < item.Length ? m_move_num[ num ]+4 : m_move_num[ num ]+4 - item.Length;

			SlotItem t_slotitem = item[ m_stop_num[ num ] ];
			item[ m_stop_num[ num ] ] = item[p];
			item[p] = t_slotitem;
			
			m_stop_num[ num ] =  p; 
		}
	}
}
