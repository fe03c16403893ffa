using UnityEngine;


/// <summary>
/// The visual part of a ranking row. RquestSongRankingItem creates it, and its buttons forward to
/// that item.
/// </summary>
public class RquestSongRankingItemInner : MonoBehaviour
{
    //--------------------------------------------------------------------------
    // メンバ変数
    //--------------------------------------------------------------------------

    /// <summary>
    /// 順位表示のオブジェクト
    /// </summary>
    public GameObject m_juniIcon;
    /// <summary>
    /// 曲名画像のオブジェクト
    /// </summary>
    public GameObject m_songImage;
    /// <summary>
    /// 曲名画像UITextureコンポーネント参照
    /// </summary>
    public UITexture m_songImageCMP;
    /// <summary>
    /// ハート数表示のオブジェクト
    /// </summary>
    public GameObject m_heartNumLabel;
    /// <summary>
    /// 本日のハート数を表示するオブジェクト
    /// </summary>
    public GameObject m_TodayheartNumLabel;
    /// <summary>
    /// ハート投票ボタンのオブジェクト
    /// </summary>
    public GameObject m_HeartButton;
    /// <summary>
    /// 順位数表示のオブジェクト
    /// </summary>
    public GameObject m_bigJuni;
    /// <summary>
    /// 順位数表示のオブジェクト
    /// </summary>
    public GameObject m_middleJuni;
    /// <summary>
    /// 順位数を表示する数値フォント
    /// </summary>
    public GameObject[] m_bigJuniNums;
    /// <summary>
    /// 順位数を表示する数値フォント
    /// </summary>
    public GameObject[] m_middleJuniNums;
    /// <summary>
    /// 順位増減アイコン
    /// </summary>
    public GameObject m_moveIcon;

    /// <summary>
    /// ハートバナー
    /// </summary>
    public GameObject m_heartButton;

    /// <summary>
    /// Turned on and off with the row's visibility, so hidden rows take no presses.
    /// </summary>
    public BoxCollider m_colider;
    /// <summary>
    /// 親
    /// </summary>
    public RquestSongRankingItem m_parent;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {

    }

    //--------------------------------------------------------------------------
    // public メンバ関数
    //--------------------------------------------------------------------------

    //ハートを使う
    public void PushUseHeart()
    {
        if (m_parent != null)
        {
            m_parent.PushUseHeart();
        }
    }

    public void SyousaiButton()
    {
        if (m_parent != null)
        {
            m_parent.SyousaiButton();
        }
    }
}//End of class RquestSongRankingItemInner
