/// <summary>
/// システムシート( 0 )の文言を名前で引く番号.
/// </summary>
public class TextGlobal
{
	public enum eID
	{
		EQUIPMENT_TITLE_TOP			= 136,		//	称号の先頭( 136 + TITLE_ID - 1 )

		//	フレンドのメッセージ( 番号指定の文字列と重ならない 1600 から )
		FRIEND_REQUEST_REPLY		= 1600,		//	フレンド申請をしました
		FRIEND_FRIEND_TRUE			= 1601,		//	既にフレンドです
		FRIEND_REJECT				= 1602,		//	フレンド申請を拒否しました
		SYS_FRIEND_ERROR_TXT0002	= 1603,		//	申請に失敗しました
		SYS_FRIEND_ERROR_TXT0003	= 1604,		//	IDの入力ミス
		SYS_FRIEND_ERROR_TXT0004	= 1605,		//	申請できません( RESULT 4 )
		SYS_FRIEND_ERROR_TXT0005	= 1606,		//	申請できません( RESULT 5 )
		SYS_FRIEND_ERROR_TXT0006	= 1607,		//	古いIDでのアクセス
	}
}
