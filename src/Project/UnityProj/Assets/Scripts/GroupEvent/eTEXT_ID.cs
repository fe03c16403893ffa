using UnityEngine;

//テキストのシートを画面で呼ぶ名前( 番号は SystemGlobalText のシート番号 )
public enum eTEXT_ID
{
	COMPLEX	= 0,	//システム( 劇場・グループイベントの文言もここ )
}
