//システム文字列のシート( SystemGlobalTextのファイル番号 )
public enum ePAF_TextData
{
	eNetwork = 0,
}
