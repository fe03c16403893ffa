public enum eTEXT_ID {
	//	テキストシートの番号( SystemGlobalText.GetText の第一引数 ): メニュー名もグループイベントの文言もシステムテキスト( シート0 )にある
	eMENU = 0,		//	メニュー( ページタイトル等 )

	COMPLEX = 0,	//	複合( グループイベント等 )
}
