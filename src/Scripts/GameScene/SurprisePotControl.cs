using UnityEngine;

/// <summary>
/// ライブ中のサプライズポット( 星が入るポット )の制御
/// 星が入った時のスコアランクでポットの中身( バッド・ノーマル・レア )を決め、
/// スコアランクが上がるたびに入っているポットの中身が良くなる抽選をする
/// </summary>
public class SurprisePotControl : MonoBehaviour
{
	public static bool m_surprisePotMaxCheck;		// 全てのポットが埋まったか

	// ポットの中身
	private const int POT_NONE		= -1;	// まだ星が入っていない
	private const int POT_BAD		= 0;	// バッド
	private const int POT_NORMAL	= 1;	// ノーマル
	private const int POT_REA		= 2;	// レア

	public GameObject[]	m_surprisePotObject;		// ポットのオブジェクト( 星の飛び先 )
	public string[]		m_potSpriteName;			// 中身ごとのポットの画像( バッド・ノーマル・レア )
	public int			m_objectLength;				// ポットの数
	public bool[]		m_surprisePotUseCheck;		// 星の飛び先に決まったか

	private int[]		m_potState;					// ポットの中身

	void Awake()
	{
		m_surprisePotMaxCheck	= false;
		m_objectLength			= ( m_surprisePotObject != null ) ? m_surprisePotObject.Length : 0;
		m_surprisePotUseCheck	= new bool[ m_objectLength ];
		m_potState				= new int[ m_objectLength ];
		for( int i = 0; i < m_objectLength; i++ )
		{
			m_potState[ i ] = POT_NONE;
		}
	}

	/// <summary>
	/// 星がポットに入った
	/// </summary>
	/// <param name="potNum">ポットの番号</param>
	/// <param name="rankCheck">今のスコアランク( 0:SS 1:S 2:A 3:B 4:C )</param>
	public void Init( int potNum, int rankCheck )
	{
		if( potNum < 0 || potNum >= m_objectLength )
		{
			return;
		}

		StarIconSetting setting = GameStateManager.g_starIconSetting;
		int rea, normal, bad;
		switch( rankCheck )
		{
		case 0:		rea = setting.getSSRea;	normal = setting.getSSNormal;	bad = setting.getSSBad;	break;
		case 1:		rea = setting.getSRea;	normal = setting.getSNormal;	bad = setting.getSBad;	break;
		case 2:		rea = setting.getARea;	normal = setting.getANormal;	bad = setting.getABad;	break;
		case 3:		rea = setting.getBRea;	normal = setting.getBNormal;	bad = setting.getBBad;	break;
		default:	rea = setting.getCRea;	normal = setting.getCNormal;	bad = setting.getCBad;	break;
		}

		// 確率の重みで中身を抽選
		int state = POT_BAD;
		int total = rea + normal + bad;
		if( total > 0 )
		{
			int value = Random.Range( 0, total );
			if( value < rea )
			{
				state = POT_REA;
			}
			else if( value < rea + normal )
			{
				state = POT_NORMAL;
			}
		}
		SetPotState( potNum, state );
	}

	/// <summary>
	/// スコアランクが上がった時の中身の変化
	/// </summary>
	/// <param name="rankUp">1:C→B 2:B→A 3:A→S 4:S→SS</param>
	public void ChangePot( int rankUp )
	{
		StarIconSetting setting = GameStateManager.g_starIconSetting;
		float badToNormal, normalToRea;
		switch( rankUp )
		{
		case 1:		badToNormal = setting.change_C_B_Bad_Normal;	normalToRea = setting.change_C_B_Normal_Rea;	break;
		case 2:		badToNormal = setting.change_B_A_Bad_Normal;	normalToRea = setting.change_B_A_Normal_Rea;	break;
		case 3:		badToNormal = setting.change_A_S_Bad_Normal;	normalToRea = setting.change_A_S_Normal_Rea;	break;
		case 4:		badToNormal = setting.change_S_SS_Bad_Normal;	normalToRea = setting.change_S_SS_Normal_Rea;	break;
		default:	return;
		}

		for( int i = 0; i < m_objectLength; i++ )
		{
			if( m_potState[ i ] == POT_BAD && GameStateManager.Randx100( (int)( badToNormal * 100.0f ) ) )
			{
				SetPotState( i, POT_NORMAL );
			}
			else if( m_potState[ i ] == POT_NORMAL && GameStateManager.Randx100( (int)( normalToRea * 100.0f ) ) )
			{
				SetPotState( i, POT_REA );
			}
		}
	}

	/// <summary>
	/// リザルト用に星が入ったポットの中身を返す( 0:バッド 1:ノーマル 2:レア )
	/// </summary>
	public int[] ReslutPot()
	{
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		for( int i = 0; i < m_objectLength; i++ )
		{
			if( m_potState[ i ] != POT_NONE )
			{
				list.Add( m_potState[ i ] );
			}
		}
		return list.ToArray();
	}

	// ポットの中身と見た目の更新
	private void SetPotState( int potNum, int state )
	{
		m_potState[ potNum ] = state;

		if( m_potSpriteName == null || state >= m_potSpriteName.Length || m_surprisePotObject[ potNum ] == null )
		{
			return;
		}
		UISprite sprite = m_surprisePotObject[ potNum ].GetComponent<UISprite>();
		if( sprite != null )
		{
			sprite.spriteName = m_potSpriteName[ state ];
		}
	}
}
