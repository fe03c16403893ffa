/*
 * Destroys its own GameObject on the first frame its animation is no longer playing.
 */
using UnityEngine;

/// <summary>
/// スキル表示用数字のコントロール
/// </summary>
public class SkillNumControl : MonoBehaviour {
	void Update () {
	    if( gameObject.animation.isPlaying == false ) {
            DestroyObject( gameObject );
	    }
	}
}
