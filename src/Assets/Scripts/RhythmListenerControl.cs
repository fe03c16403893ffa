/*
 * Flashes a UISprite in a chosen color and fades it out. SetRhythmListener swaps in a colored
 * sprite and restarts the countdown from m_maxTime. Update then fades the alpha each frame until
 * the time runs out, and afterwards restores the white base sprite at zero alpha.
 */
using UnityEngine;

public class RhythmListenerControl : MonoBehaviour {
	public float m_maxTime;	//減衰させる時間	

	private float m_time;	//減衰用の時間を参照する
	private float m_alpha;	//描画用アルファ値

	// Use this for initialization
	void Start () {
		m_time = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_time <= 0f) {
			gameObject.GetComponent<UISprite>().spriteName = "sp_Rhythm_listener_base_W";
			m_alpha = 0f;

		} else {
			// Alpha is (m_time / m_maxTime) squared, taken before the decrement, so the first
			// frame after a trigger is fully opaque; e.g. m_maxTime 1, m_time 0.5 gives 0.25.
			m_alpha = 1f / m_maxTime;
			m_alpha *= m_time;
			m_alpha *= m_alpha;
		    m_time -= Time.deltaTime;
		}

		gameObject.GetComponent<UISprite>().color = new Color( gameObject.GetComponent<UISprite>().color.r, gameObject.GetComponent<UISprite>().color.g, gameObject.GetComponent<UISprite>().color.b, m_alpha);
	}

	public void SetRhythmListener (EIconColorType colorType) {
		string strSprite;

		//設定されている光る色によって色を変える
		switch (colorType) {
		case EIconColorType.eCOLOR_TYPE_RED:
			strSprite = "sp_Rhythm_listener_base_R";
			break;
		case EIconColorType.eCOLOR_TYPE_BLUE:
			strSprite = "sp_Rhythm_listener_base_B";
			break;
		case EIconColorType.eCOLOR_TYPE_GREEN:
			strSprite = "sp_Rhythm_listener_base_G";
			break;
		case EIconColorType.eCOLOR_TYPE_YELLOW:
			strSprite = "sp_Rhythm_listener_base_Y";
			break;
		case EIconColorType.eCOLOR_TYPE_PURPRE:
			strSprite = "sp_Rhythm_listener_base_P";
			break;
		// Unlisted colors return early, leaving the sprite and timer as they were.
		default:
			return;
		}

		gameObject.GetComponent<UISprite>().spriteName = strSprite;
		m_time = m_maxTime;

	}
}
