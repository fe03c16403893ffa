using UnityEngine;

/// <summary>
/// 劇場受信データ
/// </summary>
public struct TheaterInfo
{
	public int	m_theaterId;	//劇場ID
	public int	m_audience;		//動員数
	public int	m_entryMax;		//最大参戦人数 
	public int	m_entryNum;		//現在参戦人数
	public int	m_teamId;		//チームID
	/// <summary>
	/// GroupEvent_NW_GetList never fills this, so it stays 0 for listed theaters.
	/// </summary>
	public int	m_rank;			//順位
}

//劇場詳細受信データ
public struct TheaterDatailInfo
{
	public int		m_rank;			//順位
	public string	m_handle;		//ハンドルネーム
	public int		m_audience;		//動員数
	public string	m_shout;		//コメント
	public int		m_aolId;		//アイコンを挙げるAOLのID
	public bool		m_admini;		//管理者か
}

//劇場詳細受信データ
public struct TheaterDatailData
{
	public int						m_memberId;			//自分の推しメンのID
	public E_THEATER_DATAIL_RESULT	m_result;			//劇場参加状況 
	public int						m_theaterId;		//劇場ID
	public int						m_totalAudience;	//劇場開始時人数
	public int						m_myRank;			//自分の順位
	public string					m_myHandle;			//自分のハンドルネーム
	public int						m_myAudience;		//自分の動員数 
	public string					m_myComment;		//自分が投稿したコメント
	public int						m_entryMax;			//最大参戦人数 
	public int						m_entryNum;			//現在参戦人数 
	public int						m_teamId;			//チームID
	public string					m_url;				//HowToページのURL
	public string					m_reffrenceUrl;		//リファレンスページのURL
	public bool						m_admini;			//管理者か

	/// <summary>
	/// Sized by the response's COUNT; unset struct fields default to 0, false or null.
	/// </summary>
	public TheaterDatailInfo[]		m_infoList;			//劇場詳細情報配列

}

/// <summary>
/// 劇場受信データ
/// </summary>
public struct TheaterData
{
	public int				m_oshimenId;	//激こと一覧の一番上の人のID
	public E_THEATER_RESULT	m_result;		//受信結果
	public string			m_imagePath;	//画像ロード用パス
	public int				m_teamId;		//チームID
	public string			m_url;			//HowToページのURL
	/// <summary>
	/// All rows copy m_teamId from this struct.
	/// </summary>
	public TheaterInfo[]	m_theaterList;	//劇場情報配列

}
