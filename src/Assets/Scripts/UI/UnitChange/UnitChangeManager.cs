using UnityEngine;

/// <summary>
/// ユニット編成画面のマネージャー( シーン上の "UnitChangeManager" オブジェクト )
/// 編集中の編成( m_unitParam )とユニット名( m_unitName )を持ち、
/// ステージのアイテム( UnitStageItem )・顔アイコン( UnitFaceItem )・ユニット情報( UnitInfo )から呼ばれる
/// </summary>
public class UnitChangeManager : BaseManager
{
	public const int UNIT_NUM		= 5;	// ユニットの数

	public UnitInfo				m_mainUnit;			// メインユニットに設定しているユニット
	public int					m_unitNo	= 1;	// 編集中のユニット番号( 1始まり )
	public UnitParameter[,]		m_unitParam;		// 編集中の編成[ ユニット, 立ち位置 ]
	public string[]				m_unitName;			// 編集中のユニット名
	public int					m_editMemID;		// 入れ替える立ち位置( 1始まり )

	public GameObject			m_unitEditObj;		// ユニット編成画面
	public GameObject			m_onlyMemberObj;	// 1人だけ入れ替える画面
	public GameObject			m_charaDeteil;		// キャラ詳細ウィンドウ

	public GameObject			m_facePref;			// メンバー一覧の顔アイコン( UnitFaceItem )
	public GameObject			m_faceGrid;			// メンバー一覧の並び

	private UnitParameter		m_dragParam;		// ドラッグ中のメンバー

	private enum eStep
	{
		eWaitUnitList,		// ユニット一覧待ち
		eWaitCharaList,		// 所属メンバー一覧待ち
		eWait,				// 編成中
	}
	private eStep				m_step;

	void Awake()
	{
		// 今の編成を編集用に写す( ステージのアイテムがUpdateで読むのでAwakeで用意する )
		m_unitParam = (UnitParameter[,])GameStateManager.g_UnitData.Clone();
		m_unitName = new string[ UNIT_NUM ];
		for( int i = 0; i < UNIT_NUM; i++ )
		{
			m_unitName[ i ] = GameStateManager.g_unitName[ i ];
		}
	}

	void Start()
	{
		UnitChange_NW_Manager.GetInst().RequestUnitList();
		m_step = eStep.eWaitUnitList;
	}

	void Update()
	{
		switch( m_step )
		{
		case eStep.eWaitUnitList:
			if( UnitChange_NW_Manager.GetInst().IsAccessEnd() )
			{
				// サーバーの編成を編集用に写し直す
				Awake();
				foreach( UnitStageItem item in FindObjectsOfType<UnitStageItem>() )
				{
					item.SetNeedRefresh();
				}
				// ユニット情報( 名前・合計 )も届いた編成で表示し直す
				foreach( UnitInfo info in FindObjectsOfType<UnitInfo>() )
				{
					info.SendMessage( "Start" );
				}
				UnitChange_NW_Manager.GetInst().RequestCharaList();
				m_step = eStep.eWaitCharaList;
			}
			break;
		case eStep.eWaitCharaList:
			if( UnitChange_NW_Manager.GetInst().IsAccessEnd() )
			{
				CreateFaceList();
				m_step = eStep.eWait;
			}
			break;
		}
	}

	/// <summary>
	/// 所属メンバーの顔アイコンを並べる
	/// </summary>
	private void CreateFaceList()
	{
		foreach( UnitParameter param in GameStateManager.g_MyCharaData )
		{
			if( param.originalId == 0 )
			{
				continue;
			}
			GameObject item = (GameObject)Instantiate( m_facePref );
			item.transform.parent = m_faceGrid.transform;
			item.transform.localScale = Vector3.one;
			item.GetComponent<UnitFaceItem>().SetUnitParam( param );
		}
		m_faceGrid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// 編集中のユニットの立ち位置( 0始まり )のメンバーを取得
	/// </summary>
	public UnitParameter GetEditParam( int place )
	{
		return m_unitParam[ m_unitNo - 1, place ];
	}

	/// <summary>
	/// 編集中のユニットの立ち位置( 1始まり )にメンバーを設定
	/// </summary>
	public void SetUnitData( int placeId, UnitParameter param )
	{
		m_unitParam[ m_unitNo - 1, placeId - 1 ] = param;
	}

	/// <summary>
	/// 顔アイコンのドラッグ開始( ドロップ先のUnitStageItemがメンバーを受け取る )
	/// </summary>
	public void DragStart( UnitParameter param )
	{
		m_dragParam	= param;
	}

	/// <summary>
	/// 編成が変わったので、編集中のユニットの合計パラメータと立ち位置の表示を更新
	/// </summary>
	public void CalcEditParameter()
	{
		foreach( UnitInfo info in FindObjectsOfType<UnitInfo>() )
		{
			if( info.m_unitNo == m_unitNo - 1 )
			{
				info.UpdateParam();
			}
		}
		// 立ち位置の名前とポイントも、入れ替わったメンバーで表示し直す
		foreach( UnitStageItem item in FindObjectsOfType<UnitStageItem>() )
		{
			if( item.m_UnitNo == m_unitNo )
			{
				item.SetNeedRefresh();
			}
		}
	}

	/// <summary>
	/// メインユニットの変更をサーバーへ送る
	/// </summary>
	public void PostMainUnitData()
	{
		if( m_mainUnit == null )
		{
			return;
		}
		GameStateManager.g_mainUnitNum = m_mainUnit.m_unitNo;
		// 編集した編成とユニット名を送る元( SetUnit_NW が読む )へ戻す
		GameStateManager.g_UnitData = (UnitParameter[,])m_unitParam.Clone();
		m_unitName.CopyTo( GameStateManager.g_unitName, 0 );
		if( UnitChange_NW_Manager.GetInst() != null )
		{
			UnitChange_NW_Manager.GetInst().RequestUpdateCharaList( m_mainUnit.m_unitNo );
		}
	}

	/// <summary>
	/// ステージのメンバーをタップしたので、1人だけ入れ替える画面にする( 立ち位置はm_editMemID )
	/// </summary>
	public void Change2OnlyMember()
	{
		if( m_unitEditObj != null )
		{
			m_unitEditObj.SetActive( false );
		}
		if( m_onlyMemberObj != null )
		{
			m_onlyMemberObj.SetActive( true );
		}
	}

	/// <summary>
	/// ステージのメンバーを長押ししたのでキャラ詳細を出す( UnitStageItemからSendMessageで呼ばれる )
	/// </summary>
	public void LongTapStageItem( GameObject obj )
	{
		UnitStageItem item = obj.GetComponent<UnitStageItem>();
		if( item == null || m_charaDeteil == null )
		{
			return;
		}
		UnitParameter param = item.GetParam();
		if( param.originalId == 0 )
		{
			return;
		}
		m_charaDeteil.SetActive( true );
		m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil( param );
	}

	/// <summary>
	/// 戻るボタン( キャラ詳細を出していれば閉じ、なければメンバーメニューへ )
	/// </summary>
	public void PressReturn()
	{
		SoundManager.Instance.PlaySE( EnSE.Cancel );
		if( m_charaDeteil != null && m_charaDeteil.activeSelf )
		{
			m_charaDeteil.SetActive( false );
		}
		else
		{
			ChangeScene( "member_menu" );
		}
	}
}
