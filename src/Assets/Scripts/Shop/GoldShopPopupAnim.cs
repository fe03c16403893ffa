/*
 * Plays in, out and extra animation clips on an object through its Animation component, forward or
 * in reverse, and reports when the current clip has finished. Awake registers the clips by name,
 * and the Play methods reset the playback time and speed. Update counts up m_playTime while the
 * clip plays. IsAnimationEnd compares that count with its starting value to tell a finished clip
 * from one that has not yet started.
 */
using UnityEngine;

public class GoldShopPopupAnim : MonoBehaviour
{
	public AnimationClip	inAnimationClip;
	public AnimationClip	outAnimationClip;

	public float	m_playSpeed = 1.0f;

	/// <summary>
	/// Time the current clip has been seen playing. It starts at 0 for forward play and at the clip
	/// length for reverse play.
	/// </summary>
	private float	m_playTime;
	public string	playingAnimName;
	public bool		isAnimationEnd;
	public bool		isReverse;

	public AnimationClip[]	exAnimationClip;

	void Awake(){
		// Makes sure an Animation component exists so the later GetComponent calls find one. Clips
		// are added under their own names so they can be played and indexed by name.
		if( null == gameObject.GetComponent<Animation>() ){
			gameObject.AddComponent<Animation>();
		}

		if( null != inAnimationClip ){
			GetComponent<Animation>().AddClip( inAnimationClip, inAnimationClip.name );
		}
		if( null != outAnimationClip ){
			GetComponent<Animation>().AddClip( outAnimationClip, outAnimationClip.name );
		}

		if( null != exAnimationClip ){
			for( int i = 0; i < exAnimationClip.Length; i++ ){
				if( null != exAnimationClip[i] ){
					GetComponent<Animation>().AddClip( exAnimationClip[i], exAnimationClip[i].name );
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		//とりあえず初期速度を等速に
		m_playSpeed = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if( GetComponent<Animation>().IsPlaying( playingAnimName ) == true ){
			m_playTime += Time.deltaTime;
		}
	}

	public void PlayInAnimation(){
		isReverse = false;
		m_playTime = 0.0f;
		playingAnimName = inAnimationClip.name;
		GetComponent<Animation>().clip = inAnimationClip;
		GetComponent<Animation>()[ inAnimationClip.name ].time = 0.0f;
		GetComponent<Animation>()[ inAnimationClip.name ].speed = m_playSpeed;
		GetComponent<Animation>().Play();
	}
	public void PlayOutAnimation(){
		isReverse = false;
		m_playTime = 0.0f;
		playingAnimName = outAnimationClip.name;
		GetComponent<Animation>().clip = outAnimationClip;
		GetComponent<Animation>()[ outAnimationClip.name ].time = 0.0f;
		GetComponent<Animation>()[ outAnimationClip.name ].speed = m_playSpeed;
		GetComponent<Animation>().Play();
	}

	public void ReversePlayInAnimation(){
		isReverse = true;
		// Starting at the clip length means IsAnimationEnd reports an end only after Update has
		// added at least one frame. For example, 1.5 becomes 1.516.
		m_playTime = GetComponent<Animation>()[ inAnimationClip.name ].length;
		playingAnimName = inAnimationClip.name;
		GetComponent<Animation>().clip = inAnimationClip;
		GetComponent<Animation>()[ inAnimationClip.name ].time = inAnimationClip.length;
		// A negative speed plays the clip backwards from its end.
		GetComponent<Animation>()[ inAnimationClip.name ].speed = -m_playSpeed;
		GetComponent<Animation>().Play();
	}
	public void ReversePlayOutAnimation(){
		isReverse = true;
		m_playTime = GetComponent<Animation>()[ outAnimationClip.name ].length;
		playingAnimName = outAnimationClip.name;
		GetComponent<Animation>().clip = outAnimationClip;
		GetComponent<Animation>()[ outAnimationClip.name ].time = outAnimationClip.length;
		GetComponent<Animation>()[ outAnimationClip.name ].speed = -m_playSpeed;
		GetComponent<Animation>().Play();
	}
	
	public bool	IsAnimationEnd(){

		// アニメーションが終了しているかチェック
		isAnimationEnd = false;

		if( null == GetComponent<Animation>() ){
			return true;				//NWErrorなどの対策でアニメーションが設定されていないときは強制的にtrue
		}

		//逆再生の場合
		if( isReverse == true ){
			// Reverse play ends when the clip has stopped and m_playTime has moved off the clip
			// length, so a stop before any counted frame is not treated as an end.
			if( ( GetComponent<Animation>().IsPlaying( playingAnimName ) == false ) &&
				( m_playTime != GetComponent<Animation>()[ playingAnimName ].length ) ){
				isAnimationEnd = true;
			}
		}
		else{		//通常再生の場合
			// Forward play ends when the clip has stopped, is not paused at speed 0, and was
			// counted for at least one frame.
			if( ( GetComponent<Animation>().IsPlaying( playingAnimName ) == false ) && ( GetComponent<Animation>()[ playingAnimName ].speed != 0f ) && ( m_playTime != 0.0f ) ){
				isAnimationEnd = true;
			}
		}

		return isAnimationEnd;
	}

	public void	PauseAnimation(){
		GetComponent<Animation>()[ playingAnimName ].speed = 0.0f;
	}
	public void	ResumeAnimation(){
		// Restores the direction the clip was started with.
		GetComponent<Animation>()[ playingAnimName ].speed = isReverse ? -m_playSpeed : m_playSpeed;
	}
}
