//----------------------------------------------------------------------------
//!	@brief	楽曲データ
//----------------------------------------------------------------------------
// 全ユーザー共通
public struct SONG_DATA
{
	public string name;
	public int id;                        //!< 配置ID
	public int grouping_id;				//!<	楽曲ID
	/// <summary>
	/// stageCount is stored apart from stageDataList, which is null in a default value. This struct
	/// does not tie it to the array's Length.
	/// </summary>
	public int stageCount;				//!<	ステージ数
	/// <summary>
	/// An int, not a flag. 2 marks limited, so a non-zero test would also treat limited songs as
	/// new.
	/// </summary>
	public int isNew;						//!<	新曲(1:new 2:限定)
	public int isGuerrilla;				//!<	ゲリラか？(1:ゲリラ)
	public int type;						//!<	解禁種別
	public int memberId;			//!<	メンバーID
	public int boostType;              //!< チケットブースト種類
	public STAGE_DATA[] stageDataList;	//!<	ステージデータ
};


//----------------------------------------------------------------------------
//	@breif	ステージ毎
//----------------------------------------------------------------------------
// 全ユーザー共通
public struct STAGE_DATA
{
	public int gameId;					//!<	リズムゲームID
	public int songNo;					//!<	楽曲ID
	public int grouping_id;         //!< 楽曲配置ID
	public int lv;							//!<	難易度
	public int rank;						//!<	必要ランク
	public int livePoint;				//!<	ライブ獲得ポイント
	public int heart;						//!<	消費ハート
	public int bgId;						//!<	ライブ背景ID
	public int attr;						//!<	属性
	public int rewardCount;				//!<	報酬数
	public int unlockRank;				//!<	解禁ランク
	public int isRank;						//!<	ランキング対象か
	public int isNext;						//!<	次のステージが解禁されるか
	public int clearState;				//!<	クリア状態
	public int isSkipAble;				//!<	スキップチケット状態
	public int[] heartRnadList;		//!<	ランダムハートタイプ
	public ITEM_DATA[] rewardDataList;	//!<	報酬データ
	public SURPRISE_INFO[] surpriseInfo;				//!<	サプライズ情報
	public UnitParameter potMember;		//!<	メンバーパフォーマンス（初期表示でセンター位置に表示するメンバー）
	public int motionType;					//!<	モーションタイプ
	public float motionSpeed;				//!<	モーションスピード
};
