/*
 * Runs a six-slot queue of character skill activations during a live. SetSkillIcon appends an
 * entry and shows its face icon; only the entry at index 0 ever runs, and TimeCheck counts its
 * time down each frame. An entry moves None → Stock → Run → Finish. When the head's text
 * out-animation ends, EndSkill hides that skill's effects, shifts every entry and face texture
 * down one slot, and starts the new head. Each skill type has a branch in SkillStart and a
 * matching one in EndSkill, so the two switches must stay in step.
 */
using System;
using UnityEngine;

public class SkillControl : MonoBehaviour {
    /// <summary>
    /// Capacity of the queue; m_charaIconStock is indexed with the same slot numbers, so it needs
    /// at least this many icons.
    /// </summary>
    private const int CHARA_MAX = 6;
    /// <summary>
    /// Minimum run time in seconds given to any queued skill, applied in SetSkillIcon.
    /// </summary>
    private const float EFFECT_TIME_MAX = 3.0f;

    /// <summary>
    /// Slot lifecycle: None is free, Stock waits, Run counts down, and Finish waits for the skill
    /// text out-animation before EndSkill removes the entry.
    /// </summary>
    public enum EnIconStatus {
        None = 0,
        Stock,
        Run,
        Finish,
    }

    public GameObject[] m_charaIconStock;
    public GameObject m_skillIconRunEffectObject;

    /// <summary>
    /// Entries stay contiguous from index 0 because EndSkill shifts every entry down; index 0 is
    /// the head.
    /// </summary>
    private CharaIconInfo[] m_charaIconList = null;
    public GameObject m_skillTextObject;
    public GameObject[] m_performanceUpEffectObject;
    public GameObject[] m_scoreKeisuUpEffectObject;
    public GameObject[] m_mentalUpEffectObject;
    public GameObject[] m_auraTimeEffectObject;
    public UISprite[] m_auraTimeSpriteObject;
    public GameObject[] m_inputWideEffectObject;
    public GameObject m_scoreUpEffectObject;
    public Animation m_scoreUpAnimationObject;
    public UISprite[] m_scoreUpNumberObject;
    public GameObject m_HeartIconObject;
    /// <summary>
    /// Heart icon local position captured in Awake and passed to HeartControl.Init at each mental
    /// recovery start.
    /// </summary>
    private Vector2 m_DefaultHeartPosition;

    private struct CharaIconInfo {
        public EnIconStatus m_status;
        public SkillTypeDefine.SKILL_EFFECT_TYPE m_skillNo;
        public int m_charaNo;
        /// <summary>
        /// Seconds left; TimeCheck subtracts Time.deltaTime while the entry runs.
        /// </summary>
        public float m_skillTime;
        /// <summary>
        /// Per-skill parameter from the skill data: the score added for e_SCORE_UP_KOTEI, an
        /// EIconColorType value for e_ICON_CHENGE_COLOR, and a HeartControl.Init argument for
        /// e_MENTAL_RECOVERY.
        /// </summary>
        public int m_effectProb;
    }

    void Awake() {
        m_charaIconList = new CharaIconInfo[CHARA_MAX];
        for (int i = 0; i < m_charaIconList.Length; i++) {
            m_charaIconList[i].m_status = EnIconStatus.None;
        }

        // Recorded once here, before SkillStart can first call HeartControl.Init with it.
        m_DefaultHeartPosition = m_HeartIconObject.transform.localPosition;

        //キャラの音声情報をロード
        for ( int i = 0; i < 6; i++ ) {
            // Member i of the current unit is loaded into voice slot i.
            int charaNo = GameStateManager.g_UnitData [ GameStateManager.g_LiveData.UnitNo, i ].id;
            SoundManager.Instance.LoadVoice ( charaNo, i );
        }
    }

    void Update() {
        // Returning while the music is paused freezes the skill countdown, since TimeCheck only
        // subtracts Time.deltaTime when it is called.
        if (SoundManager.Instance.IsPauseMusic()) {
            return;
        }

        DrawCharaIcon();
        TimeCheck();
    }

    /// <summary>
    /// Appends a skill at the first free slot. charaNo is 1-based, as the charaNo-1 lookups into
    /// g_SkillData and the icon textures show. If all six slots are taken, the call does nothing.
    /// Only a request that lands in slot 0 starts at once; later ones wait until EndSkill promotes
    /// them.
    /// </summary>
    public void SetSkillIcon(int skillNo, int charaNo, float skillTime) {

        for (int i = 0; i < m_charaIconList.Length; i++) {
            if (m_charaIconList[i].m_status == EnIconStatus.None) {
                m_charaIconList[i].m_status = EnIconStatus.Stock;
                m_charaIconList[i].m_skillNo = (SkillTypeDefine.SKILL_EFFECT_TYPE)skillNo;
                m_charaIconList[i].m_charaNo = charaNo;
                // Enforces at least EFFECT_TIME_MAX seconds: 1.5 becomes 3.0, while 5.0 stays 5.0.
                m_charaIconList[i].m_skillTime = Math.Max(skillTime, EFFECT_TIME_MAX);
                m_charaIconList[i].m_effectProb = GameStateManager.g_SkillData[charaNo-1].EffectProbability.intNum;

                GameStateManager.g_SkillData[charaNo-1].EndCheck = true;

                m_charaIconStock[i].GetComponent<CharacterFaceSelectIcon>().SetFaceTexture(ref LiveAssetDownLoad.g_liveModelData.charaIconTexture[charaNo - 1]);

                // Slot 0 is only free when the queue is empty, so the new skill can start
                // immediately.
                if (i == 0) {
                    SkillStart();
                }

                return;
            }
        }
    }

    /// <summary>
    /// スキルを始める
    /// </summary>
    private void SkillStart() {
        // Guards both callers: returns when the queue is empty after EndSkill, and when the head
        // is already running or finishing.
        if (m_charaIconList[0].m_status != EnIconStatus.Stock) {
            return;
        }

        m_charaIconList[0].m_status = EnIconStatus.Run;
        m_skillIconRunEffectObject.SetActive(true);

        if (GameStateManager.g_dispSkill) {
            m_skillTextObject.SetActive(true);
            // Resetting time to 0 before Play restarts the in-animation from its first frame even
            // if it was left mid-way.
            m_skillTextObject.GetComponent<Animation>().animation["Sprite (skill_text_01)_in"].time = 0.0f;
            m_skillTextObject.GetComponent<Animation>().Play("Sprite (skill_text_01)_in");

            //予め音声が読み込まれているので、音声がまだ再生されてなければ再生
            if ( false == SoundManager.Instance.IsPlayingVO() ) {
                SoundManager.Instance.PlayLoadedVO(5, m_charaIconList[0].m_charaNo - 1);
            }
        }
        else {
            m_skillTextObject.SetActive(false);
        }

        // Unknown skill types fall through to default and get the score-coefficient visuals;
        // EndSkill uses the same grouping to hide them.
        switch (m_charaIconList[0].m_skillNo) {
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_KEISU: //スコア係数UP状態
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_UP_STATUS: //キャラステータスで点数UP
        default:
            {
                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_01";
                for (int i = 0; i < m_scoreKeisuUpEffectObject.Length; i++) {
                    m_scoreKeisuUpEffectObject[i].SetActive(true);
                }
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_MENTAL_RECOVERY: //メンタル補正
            {
                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_03";
                m_HeartIconObject.SetActive(true);
                m_HeartIconObject.GetComponent<HeartControl>().Init(m_charaIconList[0].m_effectProb, ref m_DefaultHeartPosition);
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_MENTAL_KYOUKA: //メンタル固定
            {
                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_02";
                for (int i = 0; i < m_mentalUpEffectObject.Length; i++) {
                    m_mentalUpEffectObject[i].SetActive(true);
                    m_mentalUpEffectObject[i].GetComponent<Animation>().Play("Sprite (skill_text_01_eff01)_in");
                }
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_TIMMING_BIG: //ジャスト判定幅UP
            {
                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_04";
                for (int i = 0; i < m_inputWideEffectObject.Length; i++) {
                    m_inputWideEffectObject[i].SetActive(true);
                    m_inputWideEffectObject[i].GetComponent<AnimationController>().PlayInAnimation();
                }
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_UP_KOTEI: //固定で  点数UP
            {
                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_06";
                // For this type m_effectProb is a flat score, shown as a number by SetScoreObject
                // and added to the score once, at start.
                SetScoreObject(m_charaIconList[0].m_effectProb);
                ScoreControl.AddScore(m_charaIconList[0].m_effectProb);

                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_ICON_CHENGE_COLOR: //アイコンの色変更
            {

                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_05";
                for (int i = 0; i < m_auraTimeEffectObject.Length; i++) {
                    m_auraTimeEffectObject[i].SetActive(true);
                    m_auraTimeEffectObject[i].GetComponent<AnimationController>().PlayInAnimation();
                }

                // m_effectProb is reinterpreted as the colour to switch the rhythm icons to;
                // EndSkill restores the default colour.
                EIconColorType type = (EIconColorType)m_charaIconList[0].m_effectProb;
                RhythmIcomCreater.sInstance.ChangeIconColor(type);
                Color color;
                RhythmIcomCreater.sInstance.GetRhythmIconColor(type, out color);
                for (int i = 0; i < m_auraTimeSpriteObject.Length; ++i)
                {
                    // Only the colour's RGB is copied; alpha is set to 0 on every aura sprite.
                    m_auraTimeSpriteObject[i].color = new UnityEngine.Color(color.r, color.g, color.b, 0);
                }
                
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_TEAM_PERFORMANCE_UP: //チームパフォーマンスアップ
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_ATTR_PERFORMANCE_UP: //属性パフォーマンスアップ
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_VARI_PERFORMANCE_UP : //区分パフォーマンスアップ
            {
                m_skillTextObject.GetComponent<UISprite>().spriteName = "skill_text_07";
                for (int i = 0; i < m_performanceUpEffectObject.Length; i++) {
                    m_performanceUpEffectObject[i].SetActive(true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// スキルを終わらす
    /// </summary>
    private void EndSkill() {
        //スキルエフェクトを消す
        m_skillIconRunEffectObject.SetActive(false);
        m_skillTextObject.SetActive(false);
        // Hidden for every skill type, so the score number from a fixed score-up never outlives
        // its entry.
        m_scoreUpEffectObject.SetActive(false);

        // Mirrors SkillStart's switch, so each type turns off what it turned on.
        switch (m_charaIconList[0].m_skillNo) {
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_KEISU: //スコア係数UP状態
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_UP_STATUS: //キャラステータスで点数UP
        default:
            {
                for (int i = 0; i < m_scoreKeisuUpEffectObject.Length; i++) {
                    m_scoreKeisuUpEffectObject[i].SetActive(false);
                }
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_MENTAL_RECOVERY: //メンタル補正
            {
                m_HeartIconObject.SetActive(false);
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_MENTAL_KYOUKA: //メンタル固定
            {
                for (int i = 0; i < m_mentalUpEffectObject.Length; i++) {
                    m_mentalUpEffectObject[i].SetActive(false);
                }
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_TIMMING_BIG: //ジャスト判定幅UP
            {
                for (int i = 0; i < m_inputWideEffectObject.Length; i++) {
                    m_inputWideEffectObject[i].SetActive(false);
                }
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_UP_KOTEI: //固定で  点数UP
            {
                m_scoreUpEffectObject.SetActive(false);
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_ICON_CHENGE_COLOR: //アイコンの色変更
            {
                for (int i = 0; i < m_auraTimeEffectObject.Length; i++) {
                    m_auraTimeEffectObject[i].SetActive(false);
                }
                RhythmIcomCreater.sInstance.ChangeIconDefaultColor();
                break;
            }
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_TEAM_PERFORMANCE_UP: //チームパフォーマンスアップ
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_ATTR_PERFORMANCE_UP: //属性パフォーマンスアップ
        case SkillTypeDefine.SKILL_EFFECT_TYPE.e_VARI_PERFORMANCE_UP: //区分パフォーマンスアップ
            {
                for (int i = 0; i < m_performanceUpEffectObject.Length; i++) {
                    m_performanceUpEffectObject[i].SetActive(false);
                }
                break;
            }
        }

        //キューをずらす
        int lastNo = m_charaIconList.Length-1;
        // Moves entries 1..5 into 0..4, copying each face texture along with its data, so icon i
        // keeps showing entry i's character. Example: with skills A, B and C queued, after A ends
        // B sits in slot 0 and C in slot 1.
        for (int i = 0; i < lastNo; i++) {
            int p = i;
            int c = i + 1;

            m_charaIconList[p] = m_charaIconList[c];

            m_charaIconStock[p].GetComponent<CharacterFaceSelectIcon>().m_faceTexture.GetComponent<UITexture>().enabled = false;
            m_charaIconStock[p].GetComponent<CharacterFaceSelectIcon>().m_faceTexture.GetComponent<UITexture>().mainTexture =
                m_charaIconStock[c].GetComponent<CharacterFaceSelectIcon>().m_faceTexture.GetComponent<UITexture>().mainTexture;
            m_charaIconStock[p].GetComponent<CharacterFaceSelectIcon>().m_faceTexture.GetComponent<UITexture>().enabled = true;
        }

        //最後をクリア
        m_charaIconList[lastNo].m_status = EnIconStatus.None;

        //最初のスキルを開始
        SkillStart();

        //アイコンを表示
        DrawCharaIcon();
    }

    /// <summary>
    /// 今、使われているスキルの番号を取得する
    /// </summary>
    public int GetRunSkill(int skillNum) {
        // Returns the running head's zero-based character index when its type equals skillNum,
        // else -1. Example: a head in Run with skill type 3 and charaNo 2 gives GetRunSkill(3) ==
        // 1; once it reaches Finish the result is -1.
        if(m_charaIconList[0].m_status == EnIconStatus.Run && skillNum == (int)m_charaIconList[0].m_skillNo) {
            return m_charaIconList[0].m_charaNo-1;
        }
        return -1;
    }

    /// <summary>
    /// スキルがアイコンに登録されているかチェック
    /// </summary>
    public bool GetHaveSkill(int charaNo)
    {
        for (int i = 0; i < m_charaIconList.Length; i++)
        {
            // Finish entries are ignored, so a character whose skill is only playing its
            // out-animation counts as not having one.
            if (m_charaIconList[i].m_status == EnIconStatus.Stock ||
                m_charaIconList[i].m_status == EnIconStatus.Run) 
            {
                if(m_charaIconList[i].m_charaNo == charaNo) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// スキルアイコンを表示、もしくは非表示にする
    /// </summary>
    private void DrawCharaIcon() {
        // Icon i is visible exactly when slot i is not None; the activeSelf checks avoid calling
        // SetActive when nothing changes.
        for (int i = 0; i < m_charaIconList.Length; i++) {
            if (m_charaIconList[i].m_status == EnIconStatus.None) {
                if (m_charaIconStock[i].activeSelf) {
                    m_charaIconStock[i].SetActive(false);
                }
            }
            else {
                if (m_charaIconStock[i].activeSelf == false) {
                    m_charaIconStock[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 使用中のスキル時間の計算
    /// </summary>
    private void TimeCheck() {
        // Runs every unpaused frame from Update; only the head slot is ever timed.
        if (m_charaIconList[0].m_status == EnIconStatus.None) {
            return;
        }

        switch (m_charaIconList[0].m_status) {
        case EnIconStatus.Run:
            {
                // Example: 3.0 s at a steady 60 fps falls below zero after about 181 frames.
                if (m_charaIconList[0].m_skillTime >= 0.0f) {
                    m_charaIconList[0].m_skillTime -= Time.deltaTime;
                }

                // Only the timing-width and icon-colour types play out-animations on their effects
                // here; the others are hidden outright in EndSkill.
                if (m_charaIconList[0].m_skillTime < 0.0f) {
                    switch (m_charaIconList[0].m_skillNo) {
                    case SkillTypeDefine.SKILL_EFFECT_TYPE.e_TIMMING_BIG: //ジャスト判定幅UP
                        {
                            //出現しているオブジェクトを消えるアニメーションに
                            for (int i = 0; i < m_inputWideEffectObject.Length; i++) {
                                if (m_inputWideEffectObject[i].activeSelf) {
                                    m_inputWideEffectObject[i].GetComponent<AnimationController>().PlayOutAnimation();
                                }
                            }
                            break;
                        }
                    case SkillTypeDefine.SKILL_EFFECT_TYPE.e_ICON_CHENGE_COLOR:  //アイコンの色変更
                        {
                            //出現しているオブジェクトを消えるアニメーションに
                            for (int i = 0; i < m_auraTimeEffectObject.Length; i++) {
                                if (m_auraTimeEffectObject[i].activeSelf) {
                                    m_auraTimeEffectObject[i].GetComponent<AnimationController>().PlayOutAnimation();
                                }
                            }
                            break;
                        }
                    }

                    m_skillTextObject.GetComponent<Animation>().animation["Sprite (skill_text_01)_out"].time = 0.0f;
                    m_skillTextObject.GetComponent<Animation>().Play("Sprite (skill_text_01)_out");
                    // Finish keeps the entry at the head until the text out-animation started just
                    // above has stopped.
                    m_charaIconList[0].m_status = EnIconStatus.Finish;
                }
                break;
            }
        case EnIconStatus.Finish:
            {
                if (m_skillTextObject.GetComponent<Animation>().isPlaying == false) {
                    EndSkill();
                }
                break;
            }
        }
    }

    /// <summary>
    /// スコアをエフェクト表示
    /// </summary>
    private void SetScoreObject(int n) {
        m_scoreUpEffectObject.SetActive(true);

        string strNumber;
        // Example: 850 becomes "+850", and 12345 becomes "+12,345". The remainder is padded to
        // three digits, so 12005 gives "+12,005". Only one comma is ever inserted.
        if ( n < 1000 ) {
            strNumber = string.Format("+{0}", n);
        }
        else {
            strNumber = string.Format("+{0},{1:000}", (n / 1000), (n % 1000));
        }

        string baseNoString = "skill_text_06_no_";
        // Characters are right-aligned across the sprites. With 8 sprites and "+12,345" (7
        // characters), sprite 0 is hidden and sprites 1 to 7 show plus, 1, 2, comma, 3, 4, 5.
        int startDispNo = m_scoreUpNumberObject.Length - strNumber.Length;
        int no = 0;
        for (int i = 0; i < m_scoreUpNumberObject.Length; i++) {
            if (i < startDispNo) {
                m_scoreUpNumberObject[i].enabled = false;
            }
            else {
                m_scoreUpNumberObject[i].enabled = true;
                if (strNumber[no] == '+') {
                    m_scoreUpNumberObject[i].spriteName = "skill_text_06_no_plus";
                }
                else if ( strNumber[no] == ',' ) {
                    m_scoreUpNumberObject[i].spriteName = "skill_text_06_no_comma";
                }
                else {
                    // Digits map to sprite names by appending the character, so '3' selects
                    // "skill_text_06_no_3".
                    m_scoreUpNumberObject[i].spriteName = baseNoString + strNumber[no];
                }
                no++;
            }
        }
        m_scoreUpAnimationObject.enabled = true;
        m_scoreUpAnimationObject["skill_text_06_eff01_pivot"].time = 0.0f;

        // Sample applies the animation at time 0 right away, before Play starts it.
        m_scoreUpAnimationObject.Sample();
        m_scoreUpAnimationObject.Play("skill_text_06_eff01_pivot");
    }

	/// <summary>
	/// Shows or hides every skill visual at once, regardless of the queue. It leaves
	/// m_charaIconList alone, so the next unpaused Update's DrawCharaIcon puts the face icons back
	/// in line with the slot states.
	/// </summary>
	public void SetActiveAllObject( bool value ) {
		// チャラの顔
		for( int i = 0; i < m_charaIconStock.Length; ++i ) {
			m_charaIconStock[i].SetActive( value );
		}

		m_skillIconRunEffectObject.SetActive( value );
		m_skillTextObject.SetActive( value );

		for( int i = 0; i < m_scoreKeisuUpEffectObject.Length; ++i ) {
			m_scoreKeisuUpEffectObject[i].SetActive( value );
		}
		for( int i = 0; i < m_performanceUpEffectObject.Length; ++i ) {
			m_performanceUpEffectObject[i].SetActive( value );
		}
		for( int i = 0; i < m_mentalUpEffectObject.Length; ++i ) {
			m_mentalUpEffectObject[i].SetActive( value );
		}
		for( int i = 0; i < m_auraTimeEffectObject.Length; ++i ) {
			m_auraTimeEffectObject[i].SetActive( value );
		}
		for( int i = 0; i < m_inputWideEffectObject.Length; ++i ) {
			m_inputWideEffectObject[i].SetActive( value );
			if( value ) {
				// Enabling restarts the input-wide and score-up in-animations from the start.
				m_inputWideEffectObject[i].GetComponent<AnimationController>().PlayInAnimation();
			}
		}
		
		m_scoreUpEffectObject.SetActive( value );
		m_scoreUpAnimationObject.enabled = value;
		if( value ) {
			m_scoreUpAnimationObject["skill_text_06_eff01_pivot"].time = 0.0f;
			m_scoreUpAnimationObject.Play("skill_text_06_eff01_pivot");
		}

		m_HeartIconObject.SetActive( value );
	}
}
