//グループ切り替えワイプアニメーションの進行( SwitchingWipeManager )
public enum WIPE_ANIM_STEP
{
	WIPE_ANIM_STEP_INIT = 0,	//アニメーション開始
	WIPE_ANIM_STEP_CLOSING,		//ワイプが閉じるのを待つ
	WIPE_ANIM_STEP_CLOSED,		//閉じた( グループ別の見た目を変える )
	WIPE_ANIM_STEP_OPENING,		//ワイプが開くのを待つ
	WIPE_ANIM_STEP_OPENED,		//開いた( 終了 )
}
