using UnityEngine;

/// <summary>
/// メンバー名の頭文字( あ行・か行… )で絞り込むメニュー
/// 行のボタンが押されたら範囲を覚えて、m_targetへ PressFilterring( this ) を送る
/// </summary>
public class NameFilterMenu : MonoBehaviour
{
	public GameObject	m_target;			// PressFilterringを受け取るマネージャー
	public GameObject[]	m_filterButtons;	// 絞り込みボタン( 全て・あ・か・さ・た・な・は・ま・や・ら・わ の順 )

	public char			m_filterStart	=	'あ';	// 絞り込みの先頭文字
	public char			m_filterEnd		=	'ん';	// 絞り込みの末尾文字

	// ボタンごとの範囲( 小書き・濁音・半濁音も含める )
	private static readonly char[] sc_filterStart	=	{ 'あ', 'ぁ', 'か', 'さ', 'た', 'な', 'は', 'ま', 'ゃ', 'ら', 'ゎ' };
	private static readonly char[] sc_filterEnd		=	{ 'ん', 'お', 'ご', 'ぞ', 'ど', 'の', 'ぽ', 'も', 'よ', 'ろ', 'ん' };

	void Start()
	{
		SetButtonState( 0 );
	}

	/// <summary>
	/// 絞り込みボタンが押された( UIButtonMessageから押されたボタンが渡る )
	/// </summary>
	public void OnPressFilterButton( GameObject button )
	{
		int index = System.Array.IndexOf( m_filterButtons, button );
		if( index < 0 || index >= sc_filterStart.Length )
		{
			return;
		}

		m_filterStart	=	sc_filterStart[ index ];
		m_filterEnd		=	sc_filterEnd[ index ];
		SetButtonState( index );

		if( m_target != null )
		{
			m_target.SendMessage( "PressFilterring", this, SendMessageOptions.DontRequireReceiver );
		}
	}

	/// <summary>
	/// 絞り込みを解除して「全て」を選んだ状態に戻す
	/// </summary>
	public void ResetFilterBtn()
	{
		m_filterStart	=	sc_filterStart[ 0 ];
		m_filterEnd		=	sc_filterEnd[ 0 ];
		SetButtonState( 0 );
	}

	// 選んでいるボタンだけ押せなくする
	private void SetButtonState( int selectIndex )
	{
		if( m_filterButtons == null )
		{
			return;
		}
		for( int i = 0; i < m_filterButtons.Length; i++ )
		{
			if( m_filterButtons[ i ] == null )
			{
				continue;
			}
			UIButton button = m_filterButtons[ i ].GetComponent<UIButton>();
			if( button != null )
			{
				button.isEnabled = ( i != selectIndex );
			}
		}
	}
}
