/*
 * Plays the rock-paper-scissors animation and fires sound effects from it. JankenRestart adds two
 * AnimationEvents to the component's clip once. The animation then calls PlaySE_Function by name,
 * which plays Aikode2 in place of Aikode when the restart was called with isAikode true.
 */
using UnityEngine;

public class JankenAnimationControl : MonoBehaviour {
    bool m_Aikode = false;
    bool m_addEvent = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void JankenStart() {
		JankenRestart(false);
	}

    public void JankenRestart(bool isAikode) {
        m_Aikode = isAikode;
        // Events added to a clip stay on it, so this flag stops repeated restarts from stacking
        // duplicate sound events.
        if (!m_addEvent)
        {
            AddPlaySE(EnSE.CutinVS, 0.1f);
            AddPlaySE(EnSE.Janken, 0.3f);
            m_addEvent = true;
        }
        animation.Play("janken_restart");
	}

    private void AddPlaySE(EnSE seid, float time)
    {
        AnimationEvent myEvents = new AnimationEvent();
        myEvents.functionName = "PlaySE_Function";
        myEvents.intParameter = (int)seid;
        myEvents.time = time;
        animation.clip.AddEvent(myEvents);
    }

    private void AddStopSE(float time)
    {
        AnimationEvent myEvents = new AnimationEvent();
        myEvents.functionName = "StopSE_Function";
        myEvents.intParameter = (int)0;
        myEvents.time = time;
        animation.clip.AddEvent(myEvents);
    }

	private void PlaySE_Function(int seid)
    {
        // m_Aikode holds the value from the last JankenRestart call, so the swap to Aikode2
        // follows the most recent restart only.
        if ((seid == (int)EnSE.Aikode) && (m_Aikode == true))
        {
            seid = (int)EnSE.Aikode2;
        }

		SoundManager.Instance.PlaySE( seid );
	}
    private void StopSE_Function(int dummy)
    {
        SoundManager.Instance.StopSE();
    }
}
