//----------------------------------------------------------------------------
//!	@brief	星アイコンの設定( 譜面データの設定行から読む )
//!			get○○ : スコアランク○○の時に星がポットに入った時の中身の確率( % )
//!			change_○_○ : スコアランクが上がった時にポットの中身が良くなる確率( % )
//----------------------------------------------------------------------------
public struct StarIconSetting
{
	public int getSSRea;		// SSランク時 レア
	public int getSSNormal;		// SSランク時 ノーマル
	public int getSSBad;		// SSランク時 バッド
	public int getSRea;			// Sランク時 レア
	public int getSNormal;		// Sランク時 ノーマル
	public int getSBad;			// Sランク時 バッド
	public int getARea;			// Aランク時 レア
	public int getANormal;		// Aランク時 ノーマル
	public int getABad;			// Aランク時 バッド
	public int getBRea;			// Bランク時 レア
	public int getBNormal;		// Bランク時 ノーマル
	public int getBBad;			// Bランク時 バッド
	public int getCRea;			// Cランク時 レア
	public int getCNormal;		// Cランク時 ノーマル
	public int getCBad;			// Cランク時 バッド

	public float change_C_B_Bad_Normal;		// C→B バッド→ノーマル
	public float change_C_B_Normal_Rea;		// C→B ノーマル→レア
	public float change_B_A_Bad_Normal;		// B→A バッド→ノーマル
	public float change_B_A_Normal_Rea;		// B→A ノーマル→レア
	public float change_A_S_Bad_Normal;		// A→S バッド→ノーマル
	public float change_A_S_Normal_Rea;		// A→S ノーマル→レア
	public float change_S_SS_Bad_Normal;	// S→SS バッド→ノーマル
	public float change_S_SS_Normal_Rea;	// S→SS ノーマル→レア

	public float outputStar;	// 星が出る確率
}
