using UnityEngine;

//リクエスト曲ランキングで鳴らすSEの呼び名( 値は EnSE: 並びの画面と同じ音 )
public enum SoundLoadIndex
{
	SE_HOME			= EnSE.Tap,		//ボタン
	SE_VOICE_CANCEL	= EnSE.Cancel,	//戻る
}
