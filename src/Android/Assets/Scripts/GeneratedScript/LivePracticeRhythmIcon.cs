/*
 * Moves and judges one practice note. Init picks sprites and a side from the RhythmData, places
 * the icon on the tagged base icon and builds a curve to the matching listener. Each frame, Move
 * advances that curve, grows scale and alpha, counts TimeLength down and asks its RhythmIconJudge
 * for a result. TimeLength reaching zero is the ideal hit moment, since the judge's windows are
 * measured around it. After a flick icon's touch is timed, Move switches to DoFlickJudge until a
 * direction arrives. SetFlickMoveMode and FlickMove then build and play a fly-away path for a
 * judged flick.
 */
using UnityEngine;

/// <summary>
/// ライブプラクティスで使用するリズムアイコンクラスです。
/// </summary>
public class LivePracticeRhythmIcon : MonoBehaviour
{
    private const float m_ScaleMax = 1.0f; // 最大スケール
    private int m_colorNum;	// 色固有番号
    private Color m_color;	// 判定情報の色
    private Color m_defaultColor;// 初期カラー
    private int m_prevColorNum;	// 1フレーム前の色固有番号
    private float m_speed;	// 速度
    private float m_alpha;		// α値
    private float m_scaleSpeed;	// スケールスピード
    private float m_alphaSpeed;	// α値スピード
    private GameObject m_rhythmListener;   // リズムリスナー
    private float m_baseAlpha; // 基本α値
    /// <summary>
    /// Path from the base icon to the listener; SetFlickMoveMode replaces it with a fly-away path.
    /// </summary>
    private SplineCurve m_Curve = new SplineCurve();

    /// <summary>
    /// Added to the middle point of non-long-tap curves: 500 upward, and 100 toward +x for left
    /// icons or -x for right icons.
    /// </summary>
    const int m_curveCenterOffsetX = 100;
    const int m_curveCenterOffsetY = 500;
    private float m_curveSpeedFactor = 0.5f;

    public float m_scale;  // スケール
    /// <summary>
    /// The outline is only faded while this is true; while false, the outline keeps its prefab
    /// alpha.
    /// </summary>
    bool m_spriteTextureCheck = false;

    /// <summary>
    /// Replaced with a fresh judge on every Init, so judgment state such as a hit long-tap start
    /// does not carry over between notes.
    /// </summary>
    private RhythmIconJudge m_RhythmIconJudge = new RhythmIconJudge();

    const float MISS_JUDGE_TIME_MAX   = 2.0f;

    // フリック矢印用
    const float m_flickRotateSpeed = 20.0f;		// フリック矢印回転角度
    const float m_flickEndTime = 0.5f;                 // 到達時間
    const float m_flickEndVectorLength = 1400.0f;      // 移動方向から先に移動する値
    const float m_flickSpeedFactor = 2.0f;       // 進むスピード

    UISprite m_baseSprite;
    UISprite m_outlineSprite;

    UITexture m_baseTexture;
    UITexture m_outlineTexture;

    /// <summary>
    /// Latches true once DoJudge reports a timed touch on a flick icon; from then on, Move only
    /// calls DoFlickJudge.
    /// </summary>
    bool m_flickStart = false;

    public int PositionType { get; private set; }

    // スプライト時間
    public float TimeLength { get; private set; }

    // リズムIdナンバー
    public int IdNumber { get; private set; }
    public RhythmDefine.eTAPICONTYPE Type { get; private set; }

    /// <summary>
    /// True from a successful long-tap start until the judge is reset or replaced.
    /// </summary>
    public bool IsLongTapping
    {
        get
        {
            return m_RhythmIconJudge != null && m_RhythmIconJudge.LongTapFlag;
        }
    }

    // リセット
    void Reset()
    {
        m_RhythmIconJudge.Reset();

        m_Curve.Progress(0);
        Vector2 v = m_Curve.GetResult();
        this.transform.localPosition = new Vector3(v.x, v.y, -2f);

        // Same scale and alpha step as Move, so a Reset counts as one frame of growth.
        if (m_scale < 1.0f)
        {
            m_scale += m_scaleSpeed * Time.deltaTime;

            if (m_scale > 1.0f)
            {
                // 1.0f 超えない
                m_scale = 1.0f;
            }
        }

        this.transform.localScale = new Vector3(m_scale, m_scale, this.transform.localScale.z);

        // Restarts the countdown at the full travel time; e.g. g_length 1000 and g_speed 500 give
        // 2 seconds, and Move subtracts deltaTime each frame.
        TimeLength = LivePractice.g_length / LivePractice.g_speed;

        m_alpha += m_alphaSpeed * Time.deltaTime;

        if (m_baseAlpha <= m_alpha)
        {
            m_alpha = m_baseAlpha;
        }

        if (m_spriteTextureCheck == true)
        {
            m_baseSprite.color = new Color(m_baseSprite.color.r, m_baseSprite.color.g, m_baseSprite.color.b, m_alpha);
            m_outlineSprite.color = new Color(m_outlineSprite.color.r, m_outlineSprite.color.g, m_outlineSprite.color.b, m_alpha);
        }
    }

    /// <summary>
    /// 移動処理
    /// </summary>
    public JudgeResult Move()
    {
        // スプライト移動
        m_Curve.Progress(Time.deltaTime);
        Vector2 v = m_Curve.GetResult();
        this.transform.localPosition = new Vector3(v.x, v.y, -2f);

        // 開始時にほんの少しだけスケールを大きく
        if (m_scale < 1.0f)
        {
            m_scale += m_scaleSpeed * Time.deltaTime;

            if (m_scale > 1.0f)
            {
                // 1.0f 超えない
                m_scale = 1.0f;
            }
        }

        this.transform.localScale = new Vector3(m_scale, m_scale, this.transform.localScale.z);

        m_alpha += m_alphaSpeed * Time.deltaTime;
        if (m_baseAlpha <= m_alpha)
        {
            m_alpha = m_baseAlpha;
        }

        // Only the base sprite's alpha follows m_alpha here; the outline is left as it is.
        m_baseSprite.color = new Color(m_baseSprite.color.r, m_baseSprite.color.g, m_baseSprite.color.b, m_alpha);

        // 時間計算
        TimeLength -= Time.deltaTime;

        // Starts as NONE, so an icon without a judge reports nothing.
        JudgeResult result = default(JudgeResult);
        result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE;

        if (m_RhythmIconJudge != null)
        {
            // Once a flick icon's touch has been timed, only the flick direction is judged on
            // later frames.
            if(m_flickStart == true)
            {
                result = m_RhythmIconJudge.DoFlickJudge();
            }
            else
            {
                result = m_RhythmIconJudge.DoJudge();
                // FlickTouchDone marks a timed touch on a flick icon; latching it switches later
                // frames to DoFlickJudge.
                m_flickStart = result.FlickTouchDone;
                if(m_flickStart == true)
                {
                    // The timing grade is hidden on this frame because the flick itself is not
                    // judged yet; DoFlickJudge returns the saved grade later.
                    result.Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// リズムデータで初期化
    /// </summary>
    /// <param name="rd">アイコンに適応するリズムデータ</param>
    /// <param name="id">スプライトのID番号</param>
    public void Init(RhythmData rd, float alpha, int depth, int id = 0)
    {
        // Reset here restarts TimeLength at the full travel time and clears the new judge's
        // long-tap state.
        m_RhythmIconJudge = new RhythmIconJudge();
        m_RhythmIconJudge.Init(this);
        Reset();

        // 座標タイプ
        PositionType = rd.m_positionType;

        // リズムタイプ
        Type = (RhythmDefine.eTAPICONTYPE)rd.m_tapType;
        m_color = Color.black;

        m_baseAlpha = alpha;

        IdNumber = id;

        // 基本矢印と色矢印を探索し、取得
        // ----------------------------
        m_baseSprite = transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").gameObject.GetComponent<UISprite>();
        m_outlineSprite = transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").gameObject.GetComponent<UISprite>();
        gameObject.transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").GetComponent<UISprite>().depth = depth;
        // The outline gets depth and the base gets depth - 1, so in NGUI the outline draws above
        // the base.
        gameObject.transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").GetComponent<UISprite>().depth = depth = depth - 1;

        GameObject obj;

        // 左右のスプライトを決める
        if (IsLeftPosition())
        {
            // The tagged base icon gives the start transform and the tagged listener gives the
            // target; both tags must exist in the scene, or the .gameObject access throws.
            obj = GameObject.FindGameObjectWithTag("rhythm_icom_base_left").gameObject;
            m_rhythmListener = GameObject.FindGameObjectWithTag("rhythm_listener_left").gameObject;
        }
        else
        {
            obj = GameObject.FindGameObjectWithTag("rhythm_icom_base_right").gameObject;
            m_rhythmListener = GameObject.FindGameObjectWithTag("rhythm_listener_right").gameObject;
        }

        // Re-parenting next to the base icon makes the copied local position and rotation line up
        // with it exactly.
        transform.parent = obj.transform.parent;
        transform.localPosition = obj.transform.localPosition;
        transform.localRotation = obj.transform.localRotation;

        Vector3 tempScale = transform.localScale;
        // Starts narrow at 0.1 in x; Init later copies this x into both scale axes, so the icon
        // grows from 0.1 to 1.
        tempScale.x = 0.1f;
        transform.localScale = tempScale;


        // Tap and long-tap end use the circle outline and long-tap start uses the long outline.
        // Fever types keep the prefab's sprites, and all other types get an arrow.
        switch (Type)
        {
        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_TAP:
            {
                // ふち取り用
                m_outlineSprite.spriteName = "sp_Rhythm_icom_circle_outline";

                // 基本色部分
                m_baseSprite.spriteName ="sp_Rhythm_icom_circle_base";

                break;
            }

        // 長押し開始アイコン
        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START:
            {
                // ふち取り用
                m_outlineSprite.spriteName = "sp_Rhythm_icom_longtama_outline";

                // 基本色部分
                m_baseSprite.spriteName ="sp_Rhythm_icom_circle_base";

                break;
            }

        // 長押し終了アイコン
        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END:
            {
                // ふち取り用
                m_outlineSprite.spriteName = "sp_Rhythm_icom_circle_outline";

                // 基本色部分
                m_baseSprite.spriteName ="sp_Rhythm_icom_circle_base";

                break;
            }

        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP:
        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP:
        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT:
        case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT:
            {
                break;
            }

        // フリック
        default:
            {
                m_outlineSprite.spriteName = "sp_Rhythm_icom_arrow_outline";
                m_baseSprite.spriteName = "sp_Rhythm_icom_arrow_base";

                // フリックなら矢印を調整
                if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP)
                {
                    // The arrow art points up at 0 degrees; 270 about z turns it right and 90
                    // turns it left.
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT)
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 270);
                }
                else if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT)
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 90);
                }

                break;
            }
        }

        // --------------------------
        // 軌道情報を作成

        if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START ||
            Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END)
        {
            float start_time = 0.0f;
            // end_time matches the TimeLength set in Reset, so the curve and the hit countdown
            // cover the same span.
            float end_time = LivePractice.g_length / LivePractice.g_speed;

            // Long-tap icons use the plain midpoint as the middle point, so their path is not
            // lifted like the other icons' paths.
            Vector2 p0_pos = this.transform.localPosition;
            Vector2 p1_pos = m_rhythmListener.transform.localPosition;
            Vector2 p2_pos = (p0_pos + p1_pos) / 2.0f;   //ベジェ中心
            m_Curve.Set(m_curveSpeedFactor, ref p0_pos, ref p2_pos, ref p1_pos, start_time, end_time);
        }
        else
        {
            float start_time = 0.0f;
            float end_time = LivePractice.g_length / LivePractice.g_speed;

            Vector2 p0 = this.transform.localPosition;
            Vector2 p1 = m_rhythmListener.transform.localPosition;
            Vector2 center = (p0 + p1) / 2.0f;   //ベジェ中心

            // Lifts the middle point 500 up and moves it 100 toward +x on the left or -x on the
            // right, bending the path into an arc.
            if (IsLeftPosition())
            {
                center.x += m_curveCenterOffsetX;
                center.y += m_curveCenterOffsetY;
            }
            else
            {
                center.x -= m_curveCenterOffsetX;
                center.y += m_curveCenterOffsetY;
            }

            m_Curve.Set(m_curveSpeedFactor, ref p0, ref center, ref p1, start_time, end_time);
        }

        // Starts invisible; the alpha step below fades it in.
        m_alpha = 0.0f;

        // 色付きスプライトの初期化
        if (m_baseSprite != null)
        {
            m_baseSprite.color = new Color(m_color.r, m_color.g, m_color.b, m_alpha);
        }

        if (m_spriteTextureCheck == true)
        {
            m_outlineSprite.color = new Color(m_outlineSprite.color.r, m_outlineSprite.color.g, m_outlineSprite.color.b, m_alpha);
        }

        // 拡大率初期化
        m_scale = transform.localScale.x;
        m_speed = LivePractice.g_speed;

        // 拡大縮小スピード
        float lS_speed = m_speed / LivePractice.g_length;
        // Scale grows from its start value to 1 over the travel time. E.g. start 0.1, speed 500
        // and length 1000 give lS_speed 0.5 per second and a step of 0.45 per second, reaching 1
        // after 2 seconds.
        m_scaleSpeed = (1.0f - m_scale) * lS_speed;

        // α値スピード
        m_alphaSpeed = (m_baseAlpha * 18 - m_alpha) * lS_speed;



        // Moveの処理と同じことをして調整していく
        m_Curve.Progress(0);
        Vector2 v = m_Curve.GetResult();
        this.transform.localPosition = new Vector3(v.x, v.y, -2f);

        this.transform.localScale = new Vector3(m_scale, m_scale, this.transform.localScale.z);

        // One full alphaSpeed step, not scaled by deltaTime, is added here: 18 * baseAlpha /
        // travel time. Any travel time up to 18 seconds therefore clamps alpha straight to
        // baseAlpha.
        m_alpha += m_alphaSpeed;

        if (m_baseAlpha <= m_alpha)
        {
            m_alpha = m_baseAlpha;
        }

        if (m_spriteTextureCheck == true)
        {
            m_baseSprite.color = new Color(m_baseSprite.color.r, m_baseSprite.color.g, m_baseSprite.color.b, m_alpha);
            m_outlineSprite.color = new Color(m_outlineSprite.color.r, m_outlineSprite.color.g, m_outlineSprite.color.b, m_alpha);
        }
    }

    public bool FlickMove()
    {
        // フリック用、移動処理
        bool result = m_Curve.Progress(Time.deltaTime);
        Vector2 v = m_Curve.GetResult();
        this.transform.localPosition = new Vector3(v.x, v.y, -2f);

        // 回転処理
        Vector3 eulerAngles = this.transform.localRotation.eulerAngles;
        // Spins 20 degrees per call, not per second, so the spin rate follows the frame rate; the
        // wrap keeps z below 360.
        eulerAngles.z += m_flickRotateSpeed;

        if (360 <= eulerAngles.z)
        {
            eulerAngles.z -= 360;
        }

        this.transform.localRotation = Quaternion.Euler(eulerAngles);

        // 到達にしたら消えているので何らかないと消す必要がある
        return result;
    }

    // フリックムーブモードに設定
    public void SetFlickMoveMode(JudgeResult judge)
    {
        // MISSなら消す
        if ((judge.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ||
            (judge.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD))       
        {
            // NONE or BAD hides the icon at once instead of flying it off.
            gameObject.SetActive(false);
            return;
        }

        // Types not listed below, such as fever tap, keep the upward direction.
        Vector2 v = Vector2.up;

        // 進む方向を決める
        if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP ||
            Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP)
        {
            v = UnityEngine.Vector2.up;
        }
        else if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT ||
            Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT)
        {
            v = -UnityEngine.Vector2.right;
        }
        else if (Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT ||
            Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
        {
            v = UnityEngine.Vector2.right;
        }

        Vector2 startPos = (Vector2)this.transform.localPosition;

        // Middle point at 0.5 * 800 * 2 = 800 units along the flick direction, so the path first
        // bulges that way.
        Vector2 move = startPos + v * m_flickEndTime * 800 * m_flickSpeedFactor;

        v = Vector2.up;

        // 終点への移動ベクトル
        if (IsLeftPosition())
        {
            v += Vector2.right;
            v += Vector2.right;
        }
        else
        {
            v += -Vector2.right;
            v += -Vector2.right;
        }

        // Up plus two rights normalizes to about (0.894, 0.447) for left icons, or (-0.894, 0.447)
        // for right ones. Times 1400, the end lies about 1252 sideways and 626 up from the start.
        v.Normalize();

        Vector2 endPos = startPos + m_flickEndVectorLength * v;

        // The new path runs 0.5 seconds; FlickMove advances it each frame and returns the curve's
        // Progress result.
        m_Curve.Set(m_flickSpeedFactor, ref startPos, ref move, ref endPos, 0f, m_flickEndTime);
    }

    // 左の座標ならtrue
    public bool IsLeftPosition()
    {
        return (this.PositionType == (int)(RhythmDefine.ePOSITIONTYPE.e_POSITIONTYPE_LEFT)) ? true : false;
    }

    // 右の座標はtrue
    public bool IsRightPosition()
    {
        // A PositionType matching neither enum value makes both this and IsLeftPosition return
        // false.
        return (this.PositionType == (int)(RhythmDefine.ePOSITIONTYPE.e_POSITIONTYPE_RIGHT)) ? true : false;
    }
}
