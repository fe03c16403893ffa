/*
 * Shows a bonus multiplier badge from a percentage on one of two mirrored layouts, and hides the
 * whole object at exactly 100. Whole multiples of 100 show a single digit sprite. Other values
 * show a units digit and a first decimal digit, each chosen by appending the digit to a shared
 * sprite-name prefix.
 */
using UnityEngine;
using CommonCalc;

/// <summary>
/// ポイント倍率を表示するアイコン
/// </summary>
public class PointBonusIcon : MonoBehaviour 
{
	public GameObject m_rightObj;
	public GameObject m_rightNumObj;
	public GameObject m_rightDecimalObj;

	public GameObject m_leftObj;
	public GameObject m_leftNumObj;
	public GameObject m_leftDecimalObj;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="persent">倍率（100 == 等倍）</param>
	/// <param name="isRight">true == ソート順を右に置く</param>
	public void Init( int persent, bool isRight = true )
	{
		if( persent == 100 )
		{
			gameObject.SetActive( false );
			return;
		}

		if( isRight )
		{
			m_rightObj.SetActive( true );
			m_leftObj.SetActive( false );

			// Only the units digit of the multiplier is kept. For example, 300 shows the digit 3
			// and 1200 shows 2.
			if( persent % 100 == 0 )
			{
				m_rightNumObj.SetActive( true );
				m_rightDecimalObj.SetActive( false );

				int num = (persent / 100) % 10;
				UISprite sprite00 = m_rightNumObj.transform.FindChild("selneza_top_num00").GetComponent<UISprite>();
				sprite00.spriteName = "common_guage_numR_"+num.ToString();
			}
			else
			{
				m_rightNumObj.SetActive( false );
				m_rightDecimalObj.SetActive( true );

				// For example, 150 sets the num10 sprite to 1 and the num00 sprite to 5. The
				// hundredths digit, as in 125, is dropped.
				int num = (persent / 100) % 10;
				UISprite sprite10 = m_rightDecimalObj.transform.FindChild("selneza_top_num10").GetComponent<UISprite>();
				sprite10.spriteName = "common_guage_numR_"+num.ToString();

				num = (persent / 10) % 10;
				UISprite sprite00 = m_rightDecimalObj.transform.FindChild("selneza_top_num00").GetComponent<UISprite>();
				sprite00.spriteName = "common_guage_numR_"+num.ToString();
			}
		}
		else if( !isRight )
		{
			m_rightObj.SetActive( false );
			m_leftObj.SetActive( true );

			if( persent % 100 == 0 )
			{
				m_leftNumObj.SetActive( true );
				m_leftDecimalObj.SetActive( false );

				int num = (persent / 100) % 10;
				UISprite sprite00 = m_leftNumObj.transform.FindChild("selneza_top_num00").GetComponent<UISprite>();
				sprite00.spriteName = "common_guage_numR_"+num.ToString();
			}
			else
			{
				m_leftNumObj.SetActive( false );
				m_leftDecimalObj.SetActive( true );

				int num = (persent / 100) % 10;
				UISprite sprite10 = m_leftDecimalObj.transform.FindChild("selneza_top_num10").GetComponent<UISprite>();
				sprite10.spriteName = "common_guage_numR_"+num.ToString();

				num = (persent / 10) % 10;
				UISprite sprite00 = m_leftDecimalObj.transform.FindChild("selneza_top_num00").GetComponent<UISprite>();
				sprite00.spriteName = "common_guage_numR_"+num.ToString();
			}		}
	}
}
