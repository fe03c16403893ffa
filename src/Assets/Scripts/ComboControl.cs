/*
 * Shows the current combo as up to three digit sprites, pulses the digits that changed when the
 * combo rises, tracks the highest combo, and steps the surprise guidance through the live data's
 * surpriseInfo thresholds. Other code writes the static m_combo, and Update reads it every frame.
 * Each frame Update scales the digit children from a decaying effect timer. Only when m_combo
 * differs from the last drawn value does it rebuild the sprites, compare each place's digit with
 * the previous drawn value and restart the timer. Start must run first, because it finds the three
 * pivots and sets m_prevCombo to -1 so that the first Update always draws.
 */
using UnityEngine;

public class ComboControl : MonoBehaviour
{
	//エフェクトを持続させる時間
	public float m_effectMaxTime;
	//表示拡大させるかのスケール
	public float m_maxScale;

	//エフェクト持続時間測定
	private float m_effectTime;
	//拡大スケール入れ
	private float m_scale;

	//今のコンボ数
	public static int m_combo;
	//今までの最大コンボ数
	public static int m_maxCombo;
	//一つ前のコンボ数
	private int m_beforeCombo;
	//三つのナンバー
	GameObject[] numObject = new GameObject[3];

	// コンボナンバー（各桁）
	int[] m_comboBeamNum = new int[3];
	// コンボナンバー（各桁） 1フレーム前
	int[] m_beforeComboBeamNum = new int[3];
	// エフェクト表示切替フラグ 0:コンボ数、1:十位、2:百位
	bool[] m_effectComboBeam = new bool[3];

	// サプライズ出現タイミング取得カウント
	int	m_surprisepodCount;

	//前回と値が違うかどうか
	int m_prevCombo;


	// Use this for initialization
	void Start ()
	{
        // Pivot n (1 to 3) holds the layout for an n-digit combo. Every pivot starts hidden, and
        // every digit slot starts at -1, which means not shown.
        for (int numCount = 1; numCount <= 3; numCount++)
        {
			numObject[numCount - 1] = base.gameObject.transform.FindChild("pivot_combo_" + numCount).gameObject;
			numObject[numCount - 1].SetActive(false);

			m_comboBeamNum[numCount - 1] = -1;
			m_beforeComboBeamNum[numCount - 1] = -1;
			m_effectComboBeam[numCount - 1] = false;
		}

		m_combo = 0;
		m_maxCombo = 0;
		m_beforeCombo = 0;

		//最初だけエフェクトによる影響を防止する
		m_effectTime = 0.0f;
		//スケールも最初は最小値
		m_scale = 1.0f;

		// サプライズ用パラメータ
		m_surprisepodCount = 0;
		m_prevCombo = -1;	// 初回描画時は必ず更新されるように

		// The guidance is shown only when surprise entries exist, and the first entry's Count
		// becomes its combo target.
		if( GameStateManager.g_LiveData.surpriseInfo != null && m_surprisepodCount < GameStateManager.g_LiveData.surpriseInfo.Length )
		{
			SurprisepodGuidance.sInstance.gameObject.SetActive( true );
			int maxCombo = GameStateManager.g_LiveData.surpriseInfo[ m_surprisepodCount ].Count;
			SurprisepodGuidance.sInstance.SetMaxCombo( maxCombo );
		}
		else
		{
			SurprisepodGuidance.sInstance.gameObject.SetActive( false );
		}
	}

	// Update is called once per frame
	void Update ()
	{
		float adjustScale;

		// Once the timer has run out, every digit sits at scale 1.
		if( m_effectTime <= 0.0f )
		{
			m_scale = 1.0f;
			adjustScale = 1.0f;
		}
		else
		{
			m_effectTime -= Time.deltaTime;
			// The extra scale falls linearly with the remaining time. For example, with m_maxScale
			// 1, m_effectMaxTime 0.5 and 0.25 seconds left, flagged digits get m_scale 1.5 and the
			// other digits get adjustScale 1.25, which is half the extra.
			m_scale = m_maxScale / m_effectMaxTime;
			adjustScale = 1 + m_effectTime * m_scale * 0.5f;
			m_scale = 1 + m_effectTime * m_scale;
		}

		for( int i = 0 ; i < numObject.Length ; i++ )
		{
			int j = 0;
			// j counts the pivot's children in hierarchy order and indexes m_effectComboBeam, so
			// the kth child takes the flag of place k (0 is the ones place).
			foreach( Transform t in numObject[i].transform )
			{
				if( m_effectComboBeam[j] )
				{
					t.localScale = new Vector3( m_scale , m_scale , t.localScale.z );
				}
				else
				{
					t.localScale = new Vector3( adjustScale , adjustScale , t.localScale.z );
				}
				j++;
			}
		}
		
		// Everything below runs only on frames where m_combo changed since the last draw, which
		// includes the first frame.
		if (m_prevCombo == m_combo)
		{
			// 更新の必要がないのでスキップ
			return;
		}
		else
		{
			// 更新する場合は値を記録しておく
			m_prevCombo = m_combo;
		}

		if (m_maxCombo < m_combo)
		{
			// 更新
			m_maxCombo = m_combo;
		}

		int spriteNo = 0;

		// The sprite set follows the combo: below 50 uses the plain names, 50 to 99 uses suffix 2,
		// 100 to 199 uses 3, 200 to 299 uses 4, and 300 or more uses 5. Suffix 1 is never chosen.
		if (m_combo < 50)
		{
			spriteNo = 0;
		}
		else if (m_combo < 100)
		{
			spriteNo = 2;
		}
		else if (m_combo < 200)
		{
			spriteNo = 3;
		}
		else if (m_combo < 300)
		{
			spriteNo = 4;
		}
		else if (m_combo >= 300)
		{
			spriteNo = 5;
		}

		// A true result means the current surprise threshold was reached. In that case the star
		// creation flag is raised, and the next surpriseInfo entry's Count becomes the target, or
		// the guidance is hidden after the last entry.
		if( SurprisepodGuidance.sInstance.UpdateCombo( m_combo ) )
		{
			//サプライズが出現したらフラグを立てる
			RhythmIcomCreater.m_nextStarCreateFlag = true;
			++m_surprisepodCount;
			if( m_surprisepodCount < GameStateManager.g_LiveData.surpriseInfo.Length )
			{
				int maxCombo = GameStateManager.g_LiveData.surpriseInfo[ m_surprisepodCount ].Count;
				SurprisepodGuidance.sInstance.SetMaxCombo( maxCombo );
			}
			else
			{
				SurprisepodGuidance.sInstance.gameObject.SetActive( false );
			}
		}

        // Only the pivot whose number equals the digit count is active. For example, combo 57 has
        // two characters, so only pivot_combo_2 shows.
        string comboString = m_combo.ToString();
        for (int numCount = 1; numCount <= 3; numCount++)
        {
            if (numCount != comboString.Length)
            {
                numObject[numCount - 1].SetActive(false);
                continue;
            }

            numObject[numCount - 1].SetActive(true);


            // Characters are read left to right, but the children are numbered from the right. For
            // "57", '5' goes to combo_2_2 and '7' goes to combo_2_1, so child 1 always holds the
            // ones digit.
            for (int count = 1; count <= comboString.Length; count++)
            {
                char num = comboString[count - 1];
                int childNum = comboString.Length - (count - 1);
                string tmpString;
                // The one-digit pivot's sprite names leave out the pivot number. For example, the
                // '1' of combo 123 in sprite set 3 becomes "combo_num_3_1_3".
                if (0 < spriteNo)
                {
                    if (numCount == 1)
                    {
                        tmpString = "combo_num_" + num + "_" + spriteNo;
                    }
                    else
                    {
                        tmpString = "combo_num_" + numCount + "_" + num + "_" + spriteNo;
                    }
                }
                else
                {
                    if (numCount == 1)
                    {
                        tmpString = "combo_num_" + num;
                    }
                    else
                    {
                        tmpString = "combo_num_" + numCount + "_" + num;
                    }
                }
                numObject[numCount - 1].
                    transform.FindChild("combo_" + numCount + "_" + childNum).gameObject.GetComponent<UISprite>().spriteName = tmpString;
            }
        }

        // それぞれのコンボのナンバーを求める
        int tmp = m_combo;

		// 一の位
		if( 0 < m_combo )
		{
			// The combo is split into ones, tens and hundreds, with -1 for places beyond its
			// length. For example, 123 gives ones 3, then (123-3)/10 = 12 gives tens 2, then
			// (12-2)/10 = 1 gives hundreds 1. Combo 0 leaves all three at -1.
			m_comboBeamNum[ 0 ] = tmp % 10;
		}
		else
		{
			m_comboBeamNum[ 0 ] = -1;
		}

		// 十の位
		if( 10 <= m_combo )
		{
			tmp -= m_comboBeamNum[ 0 ];
			tmp /= 10;
			if( tmp <= 0 )
			{
				m_comboBeamNum[ 1 ] = 0;
			}
			else
			{
				m_comboBeamNum[ 1 ] = tmp % 10;
			}
		}
		else
		{
			m_comboBeamNum[ 1 ] = -1;
		}

		// 百の位
		if( 100 <= m_combo )
		{
			tmp -= m_comboBeamNum[ 1 ];
			tmp /= 10;
			if( tmp <= 0 )
			{
				m_comboBeamNum[ 2 ] = 0;
			}
			else
			{
				m_comboBeamNum[ 2 ] = tmp % 10;
			}
		}
		else
		{
			m_comboBeamNum[ 2 ] = -1;
		}

		// それぞれのエフェクト描画フラグを求める
		// コンボ加算時は加算された桁をエフェクト表示対象とする
		if( m_beforeCombo < m_combo )
		{
			m_effectTime = m_effectMaxTime;

			for( int i = 0 ; i < numObject.Length ; i++ )
			{
				// 値に更新が入り、かつ表示されていたら
				if( m_comboBeamNum[ i ] != -1 && m_comboBeamNum[ i ] != m_beforeComboBeamNum[ i ] )
				{
					m_effectComboBeam[ i ] = true;
				}
				else
				{
					m_effectComboBeam[ i ] = false;
				}
			}
		}

		// それぞれの桁のコンボのナンバーを求める
		tmp = m_combo;

		// 一の位
		if( 0 < m_combo )
		{
			m_beforeComboBeamNum[ 0 ] = tmp % 10;
		}
		else
		{
			m_beforeComboBeamNum[ 0 ] = -1;
		}

		// 十の位
		if( 10 <= m_combo )
		{
			tmp -= m_beforeComboBeamNum[ 0 ];
			tmp /= 10;
			if( tmp <= 0 )
			{
				m_beforeComboBeamNum[ 1 ] = 0;
			}
			else
			{
				m_beforeComboBeamNum[ 1 ] = tmp % 10;
			}
		}
		else
		{
			m_beforeComboBeamNum[ 1 ] = -1;
		}

		// 百の位
		if( 100 <= m_combo )
		{
			tmp -= m_beforeComboBeamNum[ 1 ];
			tmp /= 10;
			if( tmp <= 0 )
			{
				m_beforeComboBeamNum[ 2 ] = 0;
			}
			else
			{
				m_beforeComboBeamNum[ 2 ] = tmp % 10;
			}
		}
		else
		{
			m_beforeComboBeamNum[ 2 ] = -1;
		}
	}
}
