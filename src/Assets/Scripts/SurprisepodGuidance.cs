using UnityEngine;

/// <summary>
/// ライブ中のサプライズポット出現までの案内( あと何コンボで出現するか )
/// ComboControlがコンボ数の変化ごとにUpdateCombo()を呼ぶ
/// </summary>
public class SurprisepodGuidance : MonoBehaviour
{
	public static SurprisepodGuidance sInstance = null;

	public UILabel	m_restComboLabel;		// 出現までの残りコンボ数

	private int		m_maxCombo;				// 出現するコンボ数( 0以下は出現なし )

	void Awake()
	{
		sInstance	= this;
		m_maxCombo	= 0;
	}

	void OnDestroy()
	{
		if( sInstance == this )
		{
			sInstance = null;
		}
	}

	/// <summary>
	/// 次のサプライズが出現するコンボ数を設定する
	/// </summary>
	public void SetMaxCombo( int maxCombo )
	{
		m_maxCombo = maxCombo;
		SetRestLabel( maxCombo );
	}

	/// <summary>
	/// コンボ数の更新( 出現するコンボ数に届いたらtrue )
	/// </summary>
	public bool UpdateCombo( int combo )
	{
		if( m_maxCombo <= 0 )
		{
			return false;
		}

		if( combo >= m_maxCombo )
		{
			//出現したので次のSetMaxCombo()までは出さない
			m_maxCombo = 0;
			SetRestLabel( 0 );
			return true;
		}

		SetRestLabel( m_maxCombo - combo );
		return false;
	}

	private void SetRestLabel( int rest )
	{
		if( m_restComboLabel != null )
		{
			m_restComboLabel.text = rest.ToString();
		}
	}
}
