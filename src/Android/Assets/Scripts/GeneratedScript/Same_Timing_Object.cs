/*
 * Draws the connector between two notes that must be hit together. Init stores both notes and both
 * listeners, and through Reset takes the listeners' horizontal distance as the full-size width.
 * Each Move follows the left note's height and scales by the notes' current horizontal distance
 * divided by that width. It hides itself once either note is gone.
 */
using UnityEngine;

/// <summary>
/// 同時押し用オブジェクト
/// </summary>
public class Same_Timing_Object : MonoBehaviour
{
    private GameObject m_leftObject;		//始点のオブジェクト情報
    private GameObject m_rightObject;		//終点のオブジェクト情報
    private GameObject m_leftListener;		//左リスナー
    private GameObject m_rightListener;		//右リスナー

    private float m_scale;					//画像サイズ
    private float m_pointWidth;				//始点と終点の幅を算出

    //---------------------------------------------------
    private void Reset()
    {
        this.gameObject.GetComponent<UISprite>().alpha = 1.0f;	// アルファ値リセット

        //始点と終点の幅を算出
        Vector3 work = m_leftListener.transform.position - m_rightListener.transform.position;
        // Reference width for scale 1; e.g. listeners 800 apart and notes 200 apart give scale
        // 0.25.
        m_pointWidth = Mathf.Abs(work.x);
    }

    /// <summary>
    /// 同時押しが可能な座標か調べ、移動処理をする
    /// </summary>
    public void Move()
    {
        // Unity reports destroyed objects as null, so this also hides the connector once a note is
        // destroyed.
        if (m_leftObject == null || m_rightObject == null)
        {
            gameObject.SetActive(false);
            return;
        }
        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, m_leftObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);

        //始点と終点の幅を算出
        float l_work;
        {
            Vector3 work = m_leftObject.transform.position - m_rightObject.transform.position;
            l_work = work.x;
            float objWidth = Mathf.Abs(l_work);
            m_scale = objWidth / m_pointWidth;
            this.gameObject.transform.localScale = new Vector3(m_scale, m_scale, this.gameObject.transform.localScale.z);
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(GameObject leftObj, GameObject rightObj, GameObject leftListener, GameObject rightListener, int d)
    {
        m_leftObject = leftObj;
        m_rightObject = rightObj;
        m_leftListener = leftListener;
        m_rightListener = rightListener;

        gameObject.SetActive(true);

        // Needs the listeners assigned above, since Reset reads their positions.
        Reset();

        //始点と終点の幅を算出
        float workX;
        {
            Vector3 work = m_leftObject.transform.position - m_rightObject.transform.position;
            workX = work.x;
            // The scale is only computed here; the next Move applies it to localScale.
            float objWidth = Mathf.Abs(workX);
            //サイズを算出
            m_scale = objWidth / m_pointWidth;
        }
        gameObject.GetComponent<UISprite>().depth = d;
    }
}
