/*
 * Plays the bonus multiplier popup. SetBonus picks the sprite set for the icon colour, writes the
 * value as digit sprites and restarts the "Bouns_text_in" animation. Update hides the popup once
 * that animation stops playing.
 */
using UnityEngine;

public class BonusUIControl : MonoBehaviour 
{
	public GameObject m_AnimationObj;
	private const string m_AnimationName = "Bouns_text_in";

	public UISprite[] m_Number;
	public UISprite m_Comma;
	public UISprite m_Cross;
	public UISprite m_Text;

	// Use this for initialization
	void Start ()
	{
		m_AnimationObj.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
		if( m_AnimationObj && m_AnimationObj.activeSelf )
		{
			if( m_AnimationObj.GetComponent<Animation>().IsPlaying( m_AnimationName ) == false )
			{
				m_AnimationObj.SetActive( false );
			}
		}
	}

	public void SetBonus( float f , EIconColorType colorType )
	{
		m_AnimationObj.SetActive( true );

		// Blue is used for any colour without its own case.
		string sp01 = "Bonus_blue_no_";
		string spComma = "Bonus_blue_no_comma";
		string spx = "Bonus_blue_no_x";
		string spText = "Bonus_text_blue";
		switch( colorType )
		{
			case EIconColorType.eCOLOR_TYPE_GREEN:
			{
				sp01 = "Bonus_green_no_";
				spComma = "Bonus_green_no_comma";
				spx = "Bonus_green_no_x";
				spText = "Bonus_text_green";
				break;
			}
			case EIconColorType.eCOLOR_TYPE_PURPRE:
			{
				sp01 = "Bonus_purple_no_";
				spComma = "Bonus_purple_no_comma";
				spx = "Bonus_purple_no_x";
				spText = "Bonus_text_purple";
				break;
			}
			case EIconColorType.eCOLOR_TYPE_RED:
			{
				sp01 = "Bonus_red_no_";
				spComma = "Bonus_red_no_comma";
				spx = "Bonus_red_no_x";
				spText = "Bonus_text_red";
				break;
			}
			case EIconColorType.eCOLOR_TYPE_YELLOW:
			{
				sp01 = "Bonus_yellow_no_";
				spComma = "Bonus_yellow_no_comma";
				spx = "Bonus_yellow_no_x";
				spText = "Bonus_text_yellow";
				break;
			}
			default:
				break;
		}

		m_Comma.spriteName = spComma;
		m_Cross.spriteName = spx;
		m_Text.spriteName = spText;

		// The value is multiplied by 100, truncated and padded to at least three digits. For
		// example, 1.5 gives "150", 0.05 gives "005", and 1.234 gives "123".
		string s = string.Format("{0:000}", ( int )( f * 100 ) );
		for( int i = 0 ; i < s.Length ; i++ )
		{
			// Characters beyond the number of digit sprites are dropped. For example, 12.5 gives
			// "1250", and with three sprites only "125" shows.
			if( i < m_Number.Length )
			{
				m_Number[i].spriteName = sp01 + s[i];
			}
		}
		
		if( m_AnimationObj )
		{
			Animation bonusUIAnimation = m_AnimationObj.GetComponent<Animation>();
			if (bonusUIAnimation != null)
			{
				// Rewinding to time 0 makes a repeated bonus replay from the start even while the
				// animation is still running.
				bonusUIAnimation[m_AnimationName].time = 0.0f;
				bonusUIAnimation.Play(m_AnimationName);
			}
		}
	}

	public void SetActiveAllObject( bool value )
	{
		m_AnimationObj.SetActive( value );
	}
};
