/*
 * Grades one LivePracticeRhythmIcon's input each frame by comparing its TimeLength, the seconds
 * left until the ideal hit, against the configured Excellent, Great, Good and Bad windows,
 * narrowest first. It reads the per-side input flags in UserOperation, indexed by the icon's
 * PositionType. DoJudge handles taps, long-tap starts, long-tap releases and the touch that begins
 * a flick. A timed flick touch is stored, and DoFlickJudge returns it once a flick in the icon's
 * direction arrives. Both methods report MISS once TimeLength passes the late Bad bound.
 */
using UnityEngine;

/// <summary>
/// リズムアイコンの判定を行う
/// </summary>
public class RhythmIconJudge
{
    /// <summary>
    /// Timing grade of the flick's touch, saved by DoJudge; JudgeResult is a struct, so this is a
    /// copy.
    /// </summary>
    private JudgeResult m_flickResult;
    private bool m_longtapJudgecheck = false;
    /// <summary>
    /// Multiplies every window bound; at 1, the settings are used as they are.
    /// </summary>
    private float m_skillTime = 1f;

    public bool LongTapFlag { get { return m_longtapJudgecheck; } }

    private LivePracticeRhythmIcon m_LivePracticeRhythmIcon;
    /// <summary>
    /// Must run before either judge method, since both read the icon through this reference.
    /// </summary>
    public void Init(LivePracticeRhythmIcon icon)
    {
        m_LivePracticeRhythmIcon = icon;
    }

    public void Reset()
    {
        m_longtapJudgecheck = false;
    }

    public JudgeResult DoFlickJudge()
    {
        JudgeResult result;
        result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE;
        result.FlickTouchDone = false;

        LivePracticeRhythmIcon icon = m_LivePracticeRhythmIcon;

        // Past the late Bad bound with no valid flick, the result is MISS; e.g. tapBadIn 0.3 gives
        // MISS once TimeLength drops below -0.3.
        if (icon.TimeLength < -GameStateManager.g_rhythmDefaultSetting.tapBadIn * m_skillTime)
        {
            result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS;
            return result;
        }

        if (icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP ||
            icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP)
        {
            // The matching flick returns the saved touch grade; any other tap or flick on this
            // side gives BAD, and no input keeps waiting with NONE.
            if (UserOperation.g_upFlickAction[icon.PositionType])
            {
                return m_flickResult;
            }
            else if (UserOperation.g_tapAction[icon.PositionType] ||
                         UserOperation.g_rightFlickAction[icon.PositionType] ||
                         UserOperation.g_leftFlickAction[icon.PositionType])
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD;
                return result;
            }

            return result;
        }
        else if (icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT||
                icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT)
        {
            if (UserOperation.g_leftFlickAction[icon.PositionType])
            {
                return m_flickResult;
            }
            else if (UserOperation.g_tapAction[icon.PositionType] ||
                         UserOperation.g_rightFlickAction[icon.PositionType] ||
                         UserOperation.g_upFlickAction[icon.PositionType])
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD;
                return result;
            }

            return result;
        }
        else if (icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT ||
            icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
        {
            if (UserOperation.g_rightFlickAction[icon.PositionType])
            {
                return m_flickResult;
            }
            else if (UserOperation.g_tapAction[icon.PositionType] ||
                         UserOperation.g_leftFlickAction[icon.PositionType] ||
                         UserOperation.g_upFlickAction[icon.PositionType])
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD;
                return result;
            }

            return result;
        }

        // Non-flick types never get a grade here.
        return result;
    }

    /// <summary>
    /// 判定
    /// </summary>
    public JudgeResult DoJudge()
    {
        LivePracticeRhythmIcon icon = m_LivePracticeRhythmIcon;

        JudgeResult result;
        result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE;
        result.FlickTouchDone = false;

        // 既に判定していたら、行わない(タップ時の判定を見て起動させたいため、リスナー側で実装できない)

        if (m_longtapJudgecheck == true)
        {
            // After a long-tap start has been hit, every later call returns NONE until Reset.
            return result;
        }


        // tap
        if (UserOperation.g_tuchAction[icon.PositionType] &&
            icon.Type != RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END &&
            result.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
        {

            // Excellent
            if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapExcellentOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapExcellentIn * m_skillTime < icon.TimeLength)
            {
                // Positive TimeLength means early and is bounded by the Out values; negative means
                // late and is bounded by the In values. E.g. with tapExcellentOut and
                // tapExcellentIn both 0.05, a touch at TimeLength 0.03 is EXCELLENT. Outside the
                // Bad window the grade stays NONE.
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT;
                SoundManager.Instance.PlaySE(EnSE.Hit);

            }
            // Great
            else if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapGreatOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapGreatIn * m_skillTime < icon.TimeLength)
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT;
                SoundManager.Instance.PlaySE(EnSE.VoGre);

            }
            // Good
            else if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapGoodOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapGoodIn * m_skillTime < icon.TimeLength)
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD;
                SoundManager.Instance.PlaySE(EnSE.VoGood);
            }
            // Bad
            else if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapBadOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapBadIn * m_skillTime < icon.TimeLength)
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD;
                SoundManager.Instance.PlaySE(EnSE.VoBad);
            }
        }

        // タップした瞬間だけだと効かないので、PCでマウスダウンを
        if ((UserOperation.g_longtapPressAction[icon.PositionType] == false && UserOperation.g_longtapPressActionPc[icon.PositionType] == false) &&
            icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END &&
            result.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
        {

            // Excellent
            if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapExcellentOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapExcellentIn * m_skillTime < icon.TimeLength)
            {
                // A long-tap end is graded when both press flags for this side are off, that is on
                // release, and it returns at once.
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT;
                SoundManager.Instance.PlaySE(EnSE.Hit);
                return result;
            }
            // Great
            else if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapGreatOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapGreatIn * m_skillTime < icon.TimeLength)
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT;
                SoundManager.Instance.PlaySE(EnSE.VoGre);
                return result;
            }
            // Good
            else if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapGoodOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapGoodIn * m_skillTime < icon.TimeLength)
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD;
                SoundManager.Instance.PlaySE(EnSE.VoGood);
                return result;
            }
            // Bad
            else if (icon.TimeLength < GameStateManager.g_rhythmDefaultSetting.tapBadOut * m_skillTime && -GameStateManager.g_rhythmDefaultSetting.tapBadIn * m_skillTime < icon.TimeLength)
            {
                result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD;
                SoundManager.Instance.PlaySE(EnSE.VoBad);
                return result;
            }
        }


        if (result.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
        {
            if (icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP ||
                icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP ||
                icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT ||
                icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT ||
                icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT ||
                icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
            {
                // Saved before FlickTouchDone is set, so the grade that DoFlickJudge returns later
                // carries FlickTouchDone false.
                m_flickResult = result;
                result.FlickTouchDone = true;
                if (UserOperation.g_tuchAction[icon.PositionType] == true)
                {
                    if (UserOperation.g_rightFlickAction[icon.PositionType] ||
                        UserOperation.g_leftFlickAction[icon.PositionType] ||
                        UserOperation.g_upFlickAction[icon.PositionType])
                    {
                        // Touch and flick in the same frame are judged at once, so the icon never
                        // enters the waiting state.
                        return DoFlickJudge();
                    }
                }
            }
            else if (UserOperation.g_tapAction[icon.PositionType] ||
                         UserOperation.g_rightFlickAction[icon.PositionType] ||
                         UserOperation.g_leftFlickAction[icon.PositionType] ||
                         UserOperation.g_upFlickAction[icon.PositionType])
            {
                // Only tap, long-tap start and fever tap return here; other types fall through to
                // the late check.
                if (icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_TAP ||
                    icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START ||
                    icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP)
                {
                    // 長押し始めの場合、フラグを立てる
                    if (icon.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
                    {
                        // Blocks further judging of this note until Reset;
                        // LivePracticeRhythmIcon.IsLongTapping reads it.
                        m_longtapJudgecheck = true;
                    }

                    return result;
                }
            }
        }

        // タイムオーバーの判定
        if (icon.TimeLength < -GameStateManager.g_rhythmDefaultSetting.tapBadIn * m_skillTime)
        {
            // Any call that gets here with TimeLength past the late Bad bound is a MISS.
            result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS;
            return result;
        }

        // Otherwise NONE, or a flick touch grade with FlickTouchDone set, which the icon hides for
        // this frame.
        return result;
    }
}
