//----------------------------------------------------------------------------
//!	@brief	メンバーごとの親密度ポイント( ライブ終了 FRIENDSHIP )
//----------------------------------------------------------------------------
public struct UNIT_POINT_DATA
{
	public int		memberId;		//!< メンバーID
	public int		myScore;		//!< メンバーポイント
	public int		chanceBounus;	//!< チャンスボーナス( % )
	public int		centerBounus;	//!< センターボーナス( % )
	public string	memberUrl;		//!< メンバーページのURL
}
