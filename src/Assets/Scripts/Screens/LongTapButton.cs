using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 長押しできるボタン
/// 押して離したら onTap、押したまま m_longTapTime 秒たったら onLongTap を呼ぶ( ドラッグしたらどちらも呼ばない )
/// </summary>
public class LongTapButton : MonoBehaviour
{
	public List<EventDelegate>	onTap		= new List<EventDelegate>();	// タップ時
	public List<EventDelegate>	onLongTap	= new List<EventDelegate>();	// 長押し時

	public float	m_longTapTime	= 0.5f;		// 長押しと判定する秒数

	private bool	m_isPress		= false;	// 押している最中か
	private bool	m_isLongTap		= false;	// 長押しを呼んだか
	private float	m_pressTime		= 0.0f;		// 押している時間

	void Update()
	{
		if( !m_isPress || m_isLongTap )
		{
			return;
		}

		m_pressTime += Time.deltaTime;
		if( m_pressTime >= m_longTapTime )
		{
			m_isLongTap = true;
			EventDelegate.Execute( onLongTap );
		}
	}

	void OnPress( bool isDown )
	{
		if( isDown )
		{
			m_isPress	= true;
			m_isLongTap	= false;
			m_pressTime	= 0.0f;
			return;
		}

		// 長押しになる前に離したらタップ
		if( m_isPress && !m_isLongTap )
		{
			EventDelegate.Execute( onTap );
		}
		m_isPress = false;
	}

	void OnDrag( Vector2 delta )
	{
		// ドラッグしたらタップ・長押しにしない
		m_isPress = false;
	}
}
