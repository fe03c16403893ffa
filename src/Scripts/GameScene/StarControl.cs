/*
 * Flies a star sprite toward the first free surprise pot slot, shrinking and fading it on the way,
 * then hands that slot to SurprisePotControl. Init reserves the slot and derives all per-frame
 * rates, and Update applies them. The static m_checkStarRun is set at launch and cleared on
 * arrival. SurprisePotControl.m_surprisePotMaxCheck stops further stars once every slot is taken.
 */
using UnityEngine;

/// <summary>
/// 動作させる星のスクリプト
/// </summary>
public class StarControl : MonoBehaviour {
    public static bool  m_checkStarRun;

    private GameObject  m_PodObject;
    private SurprisePotControl m_PodInfo;
    private GameObject  m_starObject;
    private UISprite    m_starUISprite;
    private Vector3     m_endPos;

    private float       m_length;
    private Vector3     m_move;

    public float        m_speed;
    private float       m_alpha; //現在のアルファ値
    private float       m_scale; //現在の拡大率

    private float       m_alphaSpeed; //アルファの増加量
    private float       m_scaleSpeed; //拡大率の増加量

    private int         m_potNum;
    private int         m_rankCheck;

    private float       m_moveSpeed;

	void Start () {
	
	}
	
	void Update () {
        // m_starUISprite is assigned in Init, so Update does nothing until Init runs.
        if (null == m_starUISprite) {
            return;
        }
        // m_move points from the target back to the star, so subtracting it moves the star toward
        // the target.
        transform.localPosition = new Vector3(transform.localPosition.x - (m_move.x * m_moveSpeed * Time.deltaTime),
                                              transform.localPosition.y - (m_move.y * m_moveSpeed * Time.deltaTime),
                                              transform.localPosition.z
                                              );
        m_scale += m_scaleSpeed * Time.deltaTime;
        transform.localScale = new Vector3(m_scale,m_scale,transform.localScale.z);

        m_alpha += m_alphaSpeed * Time.deltaTime;
        m_starUISprite.color = new Color(m_starUISprite.color.r, m_starUISprite.color.g, m_starUISprite.color.b, m_alpha);

        m_length = Vector2.Distance(transform.localPosition, m_endPos);

        // Arrival is detected by y alone: the flight ends on the first frame the star is above the
        // target. The pot then receives the reserved slot index and rankCheck.
        if (transform.localPosition.y > m_endPos.y) {
            m_checkStarRun = false;
            m_PodInfo.Init(m_potNum, m_rankCheck);
            gameObject.SetActive(false);
        }
	}

    public void Init(int rankCheck) {
        gameObject.SetActive(true);
        m_checkStarRun = true;
        m_rankCheck = rankCheck;

        //エフェクト表示する位置の出現可能なポットオブジェクトを選択
        m_PodObject = GameObject.FindGameObjectWithTag("pivot_pod").gameObject;
        m_PodInfo = m_PodObject.GetComponent<SurprisePotControl>();
        m_starObject = transform.FindChild("Sprite (sp_Rhythm_icom_star_base)").gameObject;
        m_starUISprite = m_starObject.GetComponent<UISprite>();

        //ポッドが最大数超えてたら表示されなくなるようにする
        if (SurprisePotControl.m_surprisePotMaxCheck) {
            gameObject.SetActive(false);
            return;
        }
        
        //判定エフェクトの星の親になるオブジェクトを、出現先に設定
        transform.parent = m_PodObject.transform.parent;      


        //エフェクト表示可能なオブジェクトを算出
        bool check = true;
        for (int i = 0; i < m_PodInfo.m_objectLength; i++) {
            if(!m_PodInfo.m_surprisePotUseCheck[i]) {
                // The star now shares the pot object's parent, so the target is the slot's local
                // position offset by the pot object's own local position.
                m_endPos = m_PodInfo.m_surprisePotObject[i].transform.localPosition + m_PodObject.transform.localPosition;
                m_PodInfo.m_surprisePotUseCheck[i] = true;
                check = false;
                m_potNum = i;
                // Taking the last slot also raises the max flag, so the next Init returns early.
                if (m_PodInfo.m_objectLength-1 <= i) {
                    SurprisePotControl.m_surprisePotMaxCheck = true;
                }
                break;
            }
        }

        if (check) {
            SurprisePotControl.m_surprisePotMaxCheck = true;
            gameObject.SetActive(false);
            return;
        }

        //進行方向ベクトルを算出  判定オブジェクト - 判定エフェクトオブジェクト
        m_move = transform.localPosition - m_endPos;
        m_move = m_move.normalized;
        m_length = Vector2.Distance(transform.localPosition, m_endPos);

        //スピードを距離に比例するように調整
        m_moveSpeed = m_speed * m_length;

        //Alpha値を初期化
        m_alpha = 1.0f;
        m_starUISprite.color = new Color(m_starUISprite.color.r, m_starUISprite.color.g, m_starUISprite.color.b, m_alpha);

        //拡大率を取得、初期化
        m_scale = transform.localScale.x;

        // secTime equals m_speed, and because speed is proportional to distance every flight lasts
        // 1/m_speed seconds. Example: m_speed 2 over 400 units gives 800 units/s for 0.5 s. A
        // scale of 1.0 then changes by -1.4 per second to reach 0.3, and alpha by -1.6 per second
        // to reach 0.2, by the end of that time.
        float secTime = m_moveSpeed / m_length;
        //拡大率の増加量を計算
        m_scaleSpeed = (0.3f - m_scale) * secTime;
        
        //アルファの増加量を計算
        m_alphaSpeed = (0.2f - m_alpha) * secTime;
    }
}
