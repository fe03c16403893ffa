/*
 * Drives the in-game score readout and rank gauge from the static m_score that AddScore
 * accumulates. Each frame Update writes the score's digits into the digit sprites right to left
 * and shows zero, one or two commas by digit count. It then fills the gauge piecewise between the
 * B, A, S and SS thresholds and promotes at most one rank, playing its effect and calling the
 * pot's ChangePot. RankCheck recomputes every rank flag from the final score for the result
 * screen, and ResultRank maps the flags to 0 (SS) through 4 (C).
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class ScoreControl : MonoBehaviour {
	/// <summary>
	/// Thresholds read by every gauge and rank check in this class; the instance m_maxDrawScore
	/// fields below are not read here.
	/// </summary>
	static public int g_maxDrawScoreB;	//点滅させる最大BランクのgUI表記スコア
	static public int g_maxDrawScoreA;	//点滅させる最大AランクのgUI表記スコア
	static public int g_maxDrawScoreS;	//点滅させる最大SランクのgUI表記スコア
	static public int g_maxDrawScoreSS;	//点滅させる最大SSランクのgUI表記スコア

	/// <summary>
	/// Static, so AddScore and ResetScore change the one score shared by all instances.
	/// </summary>
	static public int m_score;
	static public string m_strScore;
	static public int g_perf;	//ユニットのパフォーマンス合計
	public int m_prevScore;	//スコアが変化したと分かる為に、以前のスコアを報告して置く(今は使ってない)

	public int m_maxDrawScoreB;	//点滅させる最大Bランクのgauge表記スコア
	public int m_maxDrawScoreA;	//点滅させる最大Aランクのgauge表記スコア
	public int m_maxDrawScoreS;	//点滅させる最大Sランクのgauge表記スコア
	public int m_maxDrawScoreSS;	//点滅させる最大SSランクのgauge表記スコア
	
	public GameObject  numObject;	//グループで動かす為に親オブジェクト
	public UISprite[] m_numSprite;
	public GameObject comma1;
	public GameObject comma2;
	public GameObject gaugeObject;	//gaugeで動かす為に親オブジェクト
	public	UISprite	gaugeSprite;
	/// <summary>
	/// Gauge fill amounts at which each rank threshold sits; the fill between two of them is
	/// interpolated.
	/// </summary>
	public float m_drawFloatB;		//Bスコアを描画する単位
	public float m_drawFloatA;		//Aスコアを描画する単位
	public float m_drawFloatS;		//Sスコアを描画する単位
	public float m_drawFloatSS;	//SSスコアを描画する単位

	/// <summary>
	/// Last comma layout applied; starting at enComma_Max makes the first Update always set both
	/// comma objects.
	/// </summary>
	private EnComma m_dispComma = EnComma.enComma_Max;	//何桁か判定する？
	/// <summary>
	/// Set once each rank's threshold has been reached; they also choose which gauge segment Update
	/// interpolates in.
	/// </summary>
	private bool m_rankCheckB;
	private bool m_rankCheckA;
	private bool m_rankCheckS;
	private bool m_rankCheckSS;

	public GameObject m_barEffectObject;		//エフェクトのオブジェクト
	public GameObject m_outlineEffectObject;
	public GameObject m_pivotObject;			//壺の位置及び壺の青オブジェクトをsetactive切替する
	public SurprisePotControl m_surprisePot;	//壺の関数を持っている

	public static byte[] g_byteKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
												  0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
	public static byte[] g_byteIV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

	// Use this for initialization
	void Start () {
		// Sums perf plus perfBoost over the six member slots of the current unit into the shared
		// g_perf.
		g_perf = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].perf + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].perfBoost;
		g_perf += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 1].perf + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 1].perfBoost;
		g_perf += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 2].perf + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 2].perfBoost;
		g_perf += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 3].perf + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 3].perfBoost;
		g_perf += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 4].perf + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 4].perfBoost;
		g_perf += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 5].perf + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 5].perfBoost;

		//デフォルトはbランクからスタートする
		m_rankCheckB  = false;
		m_rankCheckA  = false;
		m_rankCheckS  = false;
		m_rankCheckSS = false;

		m_score = 0;
		m_prevScore = 0;

		m_dispComma = EnComma.enComma_Max;

		//リザルト画面に行くと同時にスコアが無い表示にしてみる
		for (int data = 0; data < m_numSprite.Length; ++data) {
			if (m_numSprite[data] != null) {
				m_numSprite[data].color = new Color (1,1,1,0);
			}
		}

		// "0" is not valid Base64 (its length is not a multiple of four), so the decrypt throws
		// inside its try and the fallback "0" is stored.
		m_strScore = DecryptString2 ("0");
	}
	
	// Update is called once per frame
	void Update () {
		String strScore = m_score.ToString();

		//スコアの初期化(桁数が減った時用(0から7桁まで分初期化))
		for (int no = 1; no <= 7; ++no) {
			// Digit sprites 1 to 7 are cleared first so digits left over from a longer score
			// vanish; slot 0 is only cleared in Start.
			m_numSprite[no].color = new Color(1, 1,1, 0);
		}

		for (int no = 1; no <= strScore.Length; ++no) {
			char num = strScore[no - 1];	//相対的な値を取ってくる

			//相対的な値を右端から取る形に変化
			int changeNo = strScore.Length - (no - 1);
			// Index 1 is the ones digit: for 1234, '1' goes to sprite 4 and '4' to sprite 1.
			m_numSprite[changeNo].spriteName = "sp_gauge_no_" + num;
			m_numSprite[changeNo].color = new Color(1, 1, 1, 1);
		}

		//桁数によって、コンマ表示とコンマ属さない表示に別れる

		//表記毎に表示非表示を切り替えています
		if (4 <= strScore.Length) {
			// 4 to 6 digits show comma1 only, 7 or more show both, fewer show none; SetActive is
			// only called when the layout changes.
			if (7 <= strScore.Length) {
				if (m_dispComma != EnComma.enComma_7) {
					comma1.SetActive(true);
					comma2.SetActive(true);

					m_dispComma = EnComma.enComma_7;
				}
			} else {
				if (m_dispComma != EnComma.enComma_4) {
					comma1.SetActive(true);
					comma2.SetActive(false);

					m_dispComma = EnComma.enComma_4;
				}
			}
		} else {
			if (m_dispComma != EnComma.enComma_None) {
				comma1.SetActive(false);
				comma2.SetActive(false);

				m_dispComma = EnComma.enComma_None;
			}
		}

		//ここから描画の時の処理
		float gaugeDrawNum	= 0;		//gauge側表記の値
		float drawLeftNum		= 0;
		int nowLeftScore	= 0;
		int betweenScore	= 0;

		// Reads the flags as they stood before this frame's promotion below, so on the crossing
		// frame the fill still follows the lower segment.
		if(true == m_rankCheckS){
			drawLeftNum = m_drawFloatSS - m_drawFloatS;

			//指定の範囲、現在の値 / (指定の範囲最大数値 - 移行最小値)
			nowLeftScore	= m_score - g_maxDrawScoreS;
			betweenScore	= g_maxDrawScoreSS - g_maxDrawScoreS;

			gaugeDrawNum	= (float)nowLeftScore / (float)betweenScore * drawLeftNum;
			gaugeDrawNum += m_drawFloatS;

		}else if(true == m_rankCheckA){
			drawLeftNum = m_drawFloatS - m_drawFloatA;

			//指定の範囲、現在の値 / (指定の範囲最大数値 - 移行最小値)
			nowLeftScore	= m_score - g_maxDrawScoreA;
			betweenScore	= g_maxDrawScoreS - g_maxDrawScoreA;

			gaugeDrawNum	= (float)nowLeftScore / (float)betweenScore * drawLeftNum;
			gaugeDrawNum += m_drawFloatA;
		}else if(true == m_rankCheckB){

			// E.g. B=1000, A=3000, m_drawFloatB 0.25, m_drawFloatA 0.5, score 2000: 1000 / 2000 *
			// 0.25 + 0.25 = 0.375.
			drawLeftNum = m_drawFloatA - m_drawFloatB;

			//指定の範囲、現在の値 / (指定の範囲最大数値 - 移行最小値)
			nowLeftScore	= m_score - g_maxDrawScoreB;
			betweenScore	= g_maxDrawScoreA - g_maxDrawScoreB;
			

			gaugeDrawNum	= (float)nowLeftScore / (float)betweenScore * drawLeftNum;
			gaugeDrawNum += m_drawFloatB;
		}else{
			// Below B the gauge scales linearly from 0 up to m_drawFloatB.
			gaugeDrawNum = (float)m_score / (float)g_maxDrawScoreB * m_drawFloatB;
		}

		// The else-if chain promotes one rank per frame, so a jump past several thresholds plays
		// each effect and pot change on successive frames.
		if ((false == m_rankCheckB) && (m_score >= g_maxDrawScoreB)) {
			//Bランクを取った時

			m_surprisePot.ChangePot(1);

			m_rankCheckB = true;

			//エフェクトを光らせるよー
			m_barEffectObject.animation.Play("score_up_hilighit");
			m_outlineEffectObject.animation.Play("score_up_hilighit");

		}else if((false == m_rankCheckA) && (m_score >= g_maxDrawScoreA)) {
			//Aランクを取った時
			m_surprisePot.ChangePot(2);

			m_rankCheckA = true;
			//エフェクトを光らせるよー
			m_barEffectObject.animation.Play("score_up_hilighit");
			m_outlineEffectObject.animation.Play ("score_up_hilighit");

		}else if ((false == m_rankCheckS) && (m_score >= g_maxDrawScoreS)) {

			//Sランクを取った時
			m_surprisePot.ChangePot(3);
			m_rankCheckS = true;

			//エフェクトを光らせるよー
			m_barEffectObject.animation.Play  ("score_up_hilighit");
			m_outlineEffectObject.animation.Play	("score_up_hilighit");
						
		}else if ((false == m_rankCheckSS) && (m_score >= g_maxDrawScoreSS)) {
			

			//SSランクを取った時
			m_surprisePot.ChangePot(4);
			m_rankCheckSS = true;


			m_barEffectObject.animation.Play ("score_ss_hilighit");
			m_outlineEffectObject.animation.Play	("score_ss_outline");
			

			// Only SS swaps the bar sprite; RankCheck restores sp_gauge_bar_01 when SS is not
			// reached.
			gaugeSprite.spriteName = "sp_gauge_bar_02";
		}

		//SSランクに達しているかの判定
		if ((1 < gaugeDrawNum) || (true == m_rankCheckSS)) {
			gaugeDrawNum = 1;
		}

		
		gaugeSprite.fillAmount = gaugeDrawNum;
	}

	/// <summary>
	/// デバッグで確認する為のスコアランク判定分
	/// スコアを丁度数値にもっていった時の演出を考える場合は、それだと見れないのでこっちを使って確認する
	/// </summary>
	public void DebugResultRankCheck () {
		// Unlike Update, sets every reached flag in one call and plays no effects or pot changes.
		if ((false == m_rankCheckB) && (m_score >= g_maxDrawScoreB)) {
			m_rankCheckB = true;
		}

		if ((false == m_rankCheckA) && (m_score >= g_maxDrawScoreA)) {
			m_rankCheckA = true;
		}
		
		if ((false == m_rankCheckS) && (m_score >= g_maxDrawScoreS)) {
			m_rankCheckS = true;
		}
		
		if ((false == m_rankCheckSS) && (m_score >= g_maxDrawScoreSS)) {
			m_rankCheckSS = true;
		}
	}

	/// <summary>
	/// 委譲研究する為のスコアランク判定分
	/// リザルトの演出を見せるときに使う
	/// </summary>
	public void RankCheck () {
		//riザルト
		m_rankCheckB  = false;
		// Clears and recomputes every flag from the final score, so the flags match it even if
		// Update had not yet promoted every rank.
		m_rankCheckA  = false;
		m_rankCheckS  = false;
		m_rankCheckSS = false;

		if (m_score >= g_maxDrawScoreB) {
			m_rankCheckB = true;
		}
		
		if (m_score >= g_maxDrawScoreA) {
			m_rankCheckA = true;
		}
		
		if (m_score >= g_maxDrawScoreS) {
			m_rankCheckS = true;
		}
		
		if (m_score >= g_maxDrawScoreSS) {
			m_rankCheckSS = true;
		}

		if (false == m_rankCheckSS) {
			// Without SS, hides the SS outline effect and puts back the normal bar sprite.
			m_outlineEffectObject.SetActive (false);
			gaugeSprite.spriteName = "sp_gauge_bar_01";
		}
		
	}

	/// <summary>
	/// 今どのランクなのかを計算する
	/// </summary>
	/// <returns>The rank.</returns>
	public int ResultRank () {
		// The highest rank whose flag is set wins; e.g. S and B both set returns 1.
		if (true == m_rankCheckSS) {
			//SS
			return 0;

		} else if (true == m_rankCheckS) {
			//S
			return 1;
		} else if (true == m_rankCheckA) {
			//A
			return 2;
		} else if (true == m_rankCheckB) {
			//B
			return 3;
		}

		//C
		return 4;
	}

	/// <summary>
	/// スコアを加算する
	/// </summary>
	/// <param name="add">Add.</param>
	public static void AddScore (int add) {
		// No bounds check; the sum wraps on int overflow in the default unchecked context.
		m_score += add;
	}

	/// <summary>
	/// ゲーム開始直後、リザルト画面に入っていったときにスコアをリセットする
	/// </summary>
	public static void ResetScore () {
		m_score = 0;
	}

	private enum EnComma {
		enComma_None	= 0,	//表記はなし
		enComma_4,			//4桁、コンマ挿入6桁まで
		enComma_7,			//7桁、コンマ挿入
		enComma_Max			//終了
	};

	public static string EncryptString2(string sourceString)
	{
		string returnString = String.Empty;
		try
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			rijndael.Key = g_byteKey;
			rijndael.IV = g_byteIV;
			rijndael.Padding = PaddingMode.PKCS7;
			
			//バイト配列へ暗号化
			byte[] encryptBytes = Encoding.UTF8.GetBytes(sourceString);
			byte[] targetBytes;
			using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
			{
				targetBytes = encryptor.TransformFinalBlock(encryptBytes,0,encryptBytes.Length);
			}
			returnString = Convert.ToBase64String(targetBytes);
		}
		catch(Exception)
		{
			// Any failure yields an empty string instead of an exception.
			returnString = String.Empty;
		}
		return returnString;
	}
	
	public static string DecryptString2(string sourceString)
	{
		string returnString = String.Empty;
		try
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			rijndael.Key = g_byteKey;
			rijndael.IV = g_byteIV;
			rijndael.Padding = PaddingMode.PKCS7;
			
			byte[] decryptBytes = Convert.FromBase64String(sourceString);
			byte[] targetBytes;
			using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
			{
				targetBytes = decryptor.TransformFinalBlock(decryptBytes,0,decryptBytes.Length);
			}
			returnString = Encoding.UTF8.GetString(targetBytes);
		}
		catch(Exception)
		{
			// Any failure, including malformed Base64 or bad padding, yields "0" instead of an
			// exception.
			returnString = "0";
		}
		return returnString;
	}
}
