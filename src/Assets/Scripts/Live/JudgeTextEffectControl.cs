/*
 * Shows a judgement sprite on this object each time Init is called, restarting its position tween.
 * Update hides the object again about two seconds later.
 */
using UnityEngine;

public class JudgeTextEffectControl : MonoBehaviour
{
	private float m_time;

	// Use this for initialization
	private void Start ()
	{
		m_time = 0.0f;
	}

	// Update is called once per frame
	private void Update ()
	{
		m_time += Time.deltaTime;

		// Once more than 2 seconds have passed since Start or the last Init, the object
		// deactivates itself, and Update stops running until Init reactivates it.
		if( 2.0f < m_time ) {
			gameObject.SetActive( false );
		}
	}

	public void Init(int judghType, int exPlus = 0)
	{
		m_time = 0.0f;

		// Turning the object off and on makes it active again even if Update had already hidden
		// it.
		gameObject.SetActive (false);
		gameObject.SetActive (true);
		gameObject.GetComponent<TweenPosition>().Reset ();

		//作成したアニメーションを有効にする
		gameObject.GetComponent<TweenPosition>().enabled = true;

	
		UISprite spConest = gameObject.GetComponent<UISprite>();

		// Type 4 chooses by exPlus: 1, 2, or any other value. A type outside 0–4 keeps the
		// previous sprite name.
		if (judghType == 4)
		{
			if (exPlus == 1)
			{
				spConest.spriteName = "liv_tex_Unbelievable";
			}
			else if (exPlus == 2)
			{
				spConest.spriteName = "liv_tex_Perfect";
			}
			else
			{
				spConest.spriteName = "liv_tex_excellent";
			}
		}
		else if (judghType == 3)
		{
			spConest.spriteName = "liv_tex_great";
		}
		else if (judghType == 2)
		{
			spConest.spriteName = "liv_tex_good";
		}
		else if (judghType == 1)
		{
			spConest.spriteName = "liv_tex_bad";
		}
		else if (judghType == 0)
		{
			spConest.spriteName = "liv_tex_miss";
		}
	}

}
