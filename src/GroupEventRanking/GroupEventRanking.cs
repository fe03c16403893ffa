/*
 * Shows a paged event ranking window run by a small step machine. Start requests page 0 through
 * the shared network manager and enters eINIT. Update polls until the access ends, then fills the
 * list in InitWindow and moves to eWAIT. The next, previous and close handlers act only in eWAIT.
 * Paging changes m_iPageNo, sends a new request and returns to eINIT. Closing enters eOUT, and
 * Update destroys the window once the outer out animation ends. Plate objects are pooled in
 * m_vItemList and reused across pages.
 */
using UnityEngine;
using System.Collections.Generic;	// リスト使用に必要

/// <summary>
/// グループイベント千秋楽ランキング
/// </summary>
public class GroupEventRanking : MonoBehaviour {

	//####################################################
	//public変数定義
	public UILabel				m_sTitleText;
	public GameObject			m_goPlateTemplate;
	public UIGrid				m_sGrid;
	public UILabel				m_sPageText;
	public UIButton				m_sPrevButton;
	public UIButton				m_sNextButton;
	public UILabel				m_sPrevButtonText;
	public UILabel				m_sNextButtonText;
	public AnimationController	m_sInOutCtrl;
	public AnimationController	m_sListInOutCtrl;
	public ScrollReseter		m_sScrollReseter;

	//####################################################
	//private変数定義
	private int					m_iPageNo = 0;
	/// <summary>
	/// eNONE until Start runs. Update does nothing in eNONE or eWAIT, so in eWAIT only the button
	/// handlers move the window on.
	/// </summary>
	private EStep				m_eStep = EStep.eNONE;
	private List<GameObject>	m_vItemList					= new List<GameObject>();

	//####################################################
	// public関数

	// init
	void Start () {
		// The title stays blank until InitWindow runs after the first access ends.
		m_sTitleText.text = string.Empty;
		//通信
		GroupEvent_NW_Manager.GetInst().GroupEventRanking(m_iPageNo);
		m_eStep = EStep.eINIT;
	}

	// Update is called once per frame
	void Update () {
		switch(m_eStep){
		case EStep.eINIT:
			if(GroupEvent_NW_Manager.GetInst().IsAccessEnd()){
				//アクセス終了
				InitWindow();
				m_eStep = EStep.eWAIT;
			}
			break;
		case EStep.eOUT:
			if(m_sInOutCtrl.IsOutAnimationEnd()){
				Destroy(gameObject);
			}
			break;
		}
	}

	//####################################################
	// private関数
	//画面初期化
	void InitWindow()
	{
		// いったん全て非表示に
		for(int i = 0; i < m_vItemList.Count; i++ ){
			// Hiding every pooled plate first means a shorter page leaves the surplus hidden. For
			// example, 3 entries after a page of 10 leave plates 3 to 9 inactive.
			m_vItemList[i].SetActive( false );
		}

		EventRankingInfo data = GroupEvent_NW_Manager.GetInst().GetEventRankingInfo();
		for(int j = 0; j < data.asList.Length; j++ ){

			//アイテムをリストにいれる
			GameObject item = null;
			if( j < m_vItemList.Count){
				//今のを再利用
				item = m_vItemList[j];

			}else{
				//新規登録
				item = Instantiate( m_goPlateTemplate ) as GameObject;
				m_vItemList.Add( item );
			}
			item.SetActive(true);
			item.transform.parent = m_sGrid.transform;
			item.transform.localScale = Vector3.one;
			// Zero padding keeps name order equal to rank order. Rank 7 becomes "007", which sorts
			// before "012"; unpadded, "12" would sort before "7".
			item.name = data.asList[j].iRank.ToString( "D3" );//名前変えることによってSortするように

			//ユーザデータを設定
			GroupEventRanking_ListItem sRankingItem = item.GetComponent<GroupEventRanking_ListItem>();
			sRankingItem.Init( data.asList[j] );
		}

		//リポジション
		m_sGrid.Reposition();

		//ページめくりボタン
		m_sPrevButton.GetComponent<UIButton>().isEnabled = ( 0 < data.iNowPage );
		// Page indexes are zero-based. With iPageMax 3, page 0 disables the previous button, and
		// page 2 disables next because 3 > 3 is false. The label below shows page 0 of 3 as
		// "01/03".
		m_sNextButton.GetComponent<UIButton>().isEnabled = ( data.iPageMax > data.iNowPage + 1 );

		//ページ数表示
		m_sPageText.text = (data.iNowPage+1).ToString("D2")+"/"+data.iPageMax.ToString("D2");

		//ボタンテキスト
		m_sPrevButtonText.text = "前の"+data.iPageNum+"件";
		m_sNextButtonText.text = "次の"+data.iPageNum+"件";

		//終了しているかどうか？
		string text = string.Empty;
		if( GameStateManager.GetTheaterStatus( E_THEATER_STATUS.e_END ) == true){
			text = SystemGlobalText.Instance.GetText(0, 552);	//千秋楽ランキング
		}else{
			text = SystemGlobalText.Instance.GetText(0, 551);	//中間ランキング
		}
		m_sTitleText.text = text;

		//スクロールリセッター
		m_sScrollReseter.ResetScroll();

		//リストインアニメーション再生
		m_sListInOutCtrl.PlayInAnimation();
	}

	//####################################################
	// UI
	public void OnNextButton()
	{
		// Presses are dropped while a request or the close animation is in progress, so each
		// accepted press starts exactly one request.
		if(m_eStep != EStep.eWAIT){
			return;
		}

		//次のページへ
		m_iPageNo ++;

		//通信
		m_eStep = EStep.eINIT;
		// The page stays in range only because InitWindow disables the buttons on the first and
		// last page.
		GroupEvent_NW_Manager.GetInst().GroupEventRanking(m_iPageNo);
		//アウトアニメーション再生
		m_sListInOutCtrl.PlayOutAnimation();
	}

	public void OnPrevButton()
	{
		if(m_eStep != EStep.eWAIT){
			return;
		}

		//前のページへ
		m_iPageNo --;

		//通信
		m_eStep = EStep.eINIT;
		GroupEvent_NW_Manager.GetInst().GroupEventRanking(m_iPageNo);
		//アウトアニメーション再生
		m_sListInOutCtrl.PlayOutAnimation();
	}

	public void OnClose()
	{
		if(m_eStep != EStep.eWAIT){
			return;
		}
		// Both animations start here, but Update waits only on m_sInOutCtrl before destroying the
		// window.
		m_eStep = EStep.eOUT;
		m_sInOutCtrl.PlayOutAnimation();
		m_sListInOutCtrl.PlayOutAnimation();
	}

	//####################################################
	// 型定義
	public enum EStep{
		eNONE,
		eINIT,
		eWAIT,
		eOUT,
	};
}
