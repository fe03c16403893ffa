public enum E_GROUPEVENT_TYPE
{
	e_DEFAULT,		//!<	引数の配列にあわせて上から順に
	e_TOP_20,		//!<	TOP20からランダムで1名
	e_OPEN,		//!<	公演日変更人数を入場
	e_RANDOM,		//!<	ランダム
	e_RECOMMEND,		//!<	おすすめ
	e_SEARCH,	//!<	検索
	/// <summary>
	/// These alias e_DEFAULT, e_TOP_20 and e_OPEN (0, 1, 2), so a switch may list only one name of
	/// each pair, and ToString may return either.
	/// </summary>
	e_ENTRY = e_DEFAULT,	//参加中( GroupEvent_NW_Manager.cs に重複していた定義の値 )
	e_FAVORIT = e_TOP_20,	//お気に入り
	e_TEAM = e_OPEN,		//チーム
}

public enum E_GROUPEVENT_THEATER_TYPE
{
	/// <summary>
	/// e_NONE is 0, so a default value reads as e_NONE rather than as a list type. The other result
	/// enums below start the same way.
	/// </summary>
	e_NONE,		//!< エラー防止
	e_THEATER_LIST,		//!<	世界の劇場リスト
	e_MY_THEATER		//!<	自分の劇場
};

public enum E_GROUPEVENT_DETAIL_TYPE
{
	e_NONE,		//!< エラー防止
	e_DETAIL_LIST,		//!<	劇場詳細リスト
	e_MY_DETAIL		//!<	自分の劇場詳細

};

public enum E_THEATER_DATAIL_RESULT
{
	e_NONE,		//!< エラー防止
	e_OK,		//!<	成功
	e_NOT_OSHIMEN,		//!<	推し設定メンバ以外
	e_NOT_IN		//!<	どの劇場にも入っていない
};

public enum E_THEATER_RESULT
{
	e_NONE,		//!< エラー防止
	e_OK,		//!<	成功
	e_OSHIMEN_NOT_SET		//!<	推しメン設定が済んでいない
};

/// <summary>
/// Values are powers of two so that statuses combine with |. For example, e_ENTRY | e_READED is 6;
/// test one bit with (s &amp; e_READED) != 0. There is no [Flags] attribute, so ToString on a
/// combination prints the number.
/// </summary>
public enum E_THEATER_STATUS
{
	e_NONE       = 0,		//!< エラー防止
	e_ENABLE     = 1,		//!<	入場可能
	e_ENTRY      = 2,		//!<	入場中
	e_READED     = 4,		//!<	自身のレスポンスを受け取った
	e_MIDDLE     = 8,		//!<	過去回答有り
	e_END        = 16,		//!<	会場読み込み完了
	e_IN_THEATER = 32,		//!<	どの劇場にもいない
	e_SKIP       = 64,		//!<	配置をスキップした
	e_RESULT     = 128,		//!<	結果発表中
	e_TUTORIALEND = 256,	//!<	初回チュートリアル済み
	/// <summary>
	/// e_START and e_INTERIM are the same bits as e_ENABLE and e_MIDDLE, so testing either name
	/// tests one bit.
	/// </summary>
	e_START      = e_ENABLE,	//!<	開催中( ホームの呼び名 )
	e_INTERIM    = e_MIDDLE,	//!<	中間報告有り( 画面の呼び名 )
};

public enum E_GROUPEVENT_IN_RESULT
{
	e_NONE,		//!< エラー防止
	e_OK,		//!<	成功
	e_OSHIMEN_NOT_SET,		//!<	推し未設定
	e_ALREADY_NYUJO,		//!<	入場処理中に他の人が入場して既に入っていた
	e_NOT_MATCH_ID,		//!<	クライアントとサーバの劇場メンバーが不一致
	e_FULL,		//!<	劇場が既に他の人で満員だった
	e_NYUJO_FULL,		//!<	入場処理で満員になった。
	e_NOT_NYUJO		//!<	入場していない
};

public enum E_GROUPEVENT_OUT_RESULT
{
	e_NONE,		//!< エラー防止
	e_OK,		//!<	成功
	e_OSHIMEN_NOT_SET,		//!<	推し未設定
	e_ALREADY_TAIJO,		//!<	既に退場済み
	/// <summary>
	/// e_OK_ (4) is commented as success, like e_OK (1). A check that accepts only e_OK treats 4 as
	/// something else.
	/// </summary>
	e_OK_,		//!<	成功
	e_NOT_TAIJO	//!<	既に退場している時に退場要求が出た

};


public struct GROUP_EVENT_AUDIENCE_LIST
{
	public string name;   //!< ユーザ名
	public float num;  //!<	入場数
};

public struct GroupEventInfo
{
	public int m_memberId; //!< 客入れを行う対象メンバー
	public int m_theaterId;        //!<	客入れ先の劇場マス
	public int m_audienceNum;  //!<	客入れ数
	public int m_teamId;           //!<	客入れを行うチーム
};

public struct GROUP_EVENT_DATA
{
	public int      status;//ステータス
	public int member_id;//メンバーID
	public int theater_id;//劇場ID
	public int team_id;		//!<	チームID
	public string total_name;			//!<	名前
	public int total_num;      //!<	人数
	public int       total_douin;			//!<	動員数
	public int list_count;			//!<	一覧数
	public GROUP_EVENT_AUDIENCE_LIST[] list;
	public int next_rewardPoint;       //!<	報酬加算得票数
	public string   next_rewardName;   //!<	報酬加算時の報酬
	public int reward_type;            // 報酬タイプ
	public string   rewardURL;         //!< 報酬とURL用スクリプトのパス
};

public struct GroupEventBBSData
{
	public int m_id;		//!<	id
	public int m_aol_id;		//!<	aol_id
	public string m_name;					//!<	name
	public int m_avatarId;			//!<	avatar_id
	public int m_rank;			//!<	rank
	public int m_comment_time;			//!<	comment_time
	public string m_comment;					//!<	comment
	public int m_valid;			//!<	valid
	public string m_hash;  //!< hash
};

public struct GroupEventBBSInfo
{
	public int m_status;		//!<	status
	public string m_error_msg;			//!<	error_msg
	public string m_resume;					//!<	resume
	public string m_title;					//!<	title
	public int m_time;			//!<	time
	public int m_page;                  //!< 現在のページ番号
	public int m_max_page;				//!<	max_page
	public GroupEventBBSData[] m_data;		//!<	data
};
