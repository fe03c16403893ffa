/// <summary>
/// ライブ開始時の表示に使うテキストシート( SystemGlobalText.GetTextのファイル番号 )
/// </summary>
public enum CsvId
{
	LiveTitle		= 7,	// 楽曲名( 楽曲ID )
	LiveLevel		= 8,	// ステージ名( ステージID )
	LiveLyricist	= 20,	// 作詞( 楽曲ID )
	LiveComposer	= 21,	// 作曲( 楽曲ID )
}
