/*
 * Draws the band between a long tap's start and end notes by narrowing a UIPanel's clip range over
 * a fixed sprite. Init ties it to the start note and its side, and hides the band with a clip
 * width of 1. SetEndNote attaches the end note, and each Move reads both notes' x positions and
 * sets the clip's centre and width to the span between them. SetLongTapColor brightens the base
 * from translucent gray to white.
 */
using UnityEngine;
using System;

public class Rhythm_Longtap_Object : MonoBehaviour
{
    private int m_positionTypeNum;					//タップ位置の数値
    private float m_startObjectPos;					//始点となるポジションのX座標
    private float m_endObjectPos;					//終点の値
    private Transform m_baseW;						//白い下地のパーツ
    private Transform m_outlineW;					//黒い外枠のパーツ
    private UISprite m_baseWSprite;					//スプライト情報
    private UISprite m_outlineWSprite;					//オブジェクト情報
    private UIPanel m_uiPanel;						//UIパネルの情報

    private GameObject m_startObject;					//始点
    private GameObject m_endObject;					//終点

    private int m_spriteW;							//画像の横幅

    private float m_startPosX;						//開始位置
    public int m_longtapNum;

    public void Init(GameObject note1)
    {
        m_startObject = note1;
        m_baseW = transform.FindChild("Sprite (sp_Rhythm_icom_longtap_base_W)");
        m_outlineW = transform.FindChild("Sprite (sp_Rhythm_icom_longtap_outline_W)");

        m_baseWSprite = m_baseW.GetComponent<UISprite>();
        m_outlineWSprite = m_outlineW.GetComponent<UISprite>();
        // The band takes the start note's side, so that note must already have run its own Init.
        m_positionTypeNum = note1.GetComponent<LivePracticeRhythmIcon>().PositionType;

        m_uiPanel = this.gameObject.GetComponent<UIPanel>();

        m_baseWSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.75f);

        m_outlineWSprite.color = Color.white;

        // 左右のスプライトを決める
        bool isLeft = IsLeftPosition();
        GameObject GoalIcon = isLeft? GoalIcon = GameObject.FindGameObjectWithTag("rhythm_icom_base_left"): 
                                           GameObject.FindGameObjectWithTag("rhythm_icom_base_right");
        
        // Right-side bands mirror both sprites in x.
        m_baseW.localScale = new Vector3(isLeft? 1: -1, 1, 1);
        m_outlineW.localScale = new Vector3(isLeft? 1: -1, 1, 1);

        m_startPosX = GoalIcon.transform.localPosition.x;
        UISprite sprite = m_baseW.gameObject.GetComponent<UISprite>();
        UIAtlas atlas = sprite.atlas;
        // Width of the base sprite in the atlas, used to turn note positions into clip offsets.
        m_spriteW = atlas.GetSprite(sprite.spriteName).width;

        m_uiPanel.clipRange = new Vector4(1, m_uiPanel.clipRange.y, 1, m_uiPanel.clipRange.w);
    }


    public void SetEndNote(GameObject note2)
    {
        m_endObject = note2;
    }

    public void Move()
    {
        CalcObjectPosition();

        //幅を算出
        float width = System.Math.Abs(m_startObjectPos - m_endObjectPos);

        //画像の開始位置を求める。
        float widthPurpose = (m_startObjectPos + m_endObjectPos) / 2.0f / m_startPosX;
        widthPurpose *= m_spriteW;
        // E.g. start 0 and end 300, with m_startPosX 300 and a 400-wide sprite: the midpoint 150
        // maps to 0.5 * 400 - 200 = 0, and the width is 300. Note that m_spriteW / 2 is integer
        // division.
        widthPurpose -= m_spriteW / 2;

        if (m_positionTypeNum == (int)(RhythmDefine.ePOSITIONTYPE.e_POSITIONTYPE_RIGHT))
        {
            // Right-side sprites are mirrored, so the offset flips sign.
            widthPurpose = -widthPurpose;
        }

        m_uiPanel.clipRange = new Vector4(widthPurpose, m_uiPanel.clipRange.y, width, m_uiPanel.clipRange.w);
    }


    //左右で始点と終点はX座標が違うので、ポジションを判定して始点と終点を定める。
    void CalcObjectPosition()
    {
        m_startObjectPos = 0;
        m_endObjectPos = 0;

        CalcStartObjectPosition();
        CalcEndObjectPosition();

        // 始点と終点が同じなら補正
        if (m_startObject != null && m_endObject != null && m_startObjectPos == m_endObjectPos)
        {
            // Keeps the width from being 0 when both notes sit at the same x.
            m_endObjectPos = IsLeftPosition() ? -1f : 1f;  // 1ならマイナスプラスどっちでもいい
        }
    }


    //始点のX座標を求める
    void CalcStartObjectPosition()
    {
        if (m_startObject == null)
        {
            m_startObjectPos = 0;
            return;
        }
        if (IsLeftPosition())
        {
            // A left-side note whose x is below 0 is clamped to 0; the right side mirrors this for
            // x above 0.
            m_startObjectPos = m_startObject.transform.localPosition.x >= 0 ?
                m_startObject.transform.localPosition.x : 0;
        }
        else
        {
            m_startObjectPos = m_startObject.transform.localPosition.x <= 0 ?
                m_startObject.transform.localPosition.x : 0;
        }
    }
    //終点のX座標を求める
    void CalcEndObjectPosition()
    {
        if (m_endObject == null)
        {
            // Until the end note exists, the band reaches the goal icon's x.
            m_endObjectPos = m_startPosX;
            return;
        }

        if (IsLeftPosition())
        {
            m_endObjectPos = m_endObject.transform.localPosition.x >= 0 ?
                m_endObject.transform.localPosition.x : 0;
        }
        else
        {
            m_endObjectPos = m_endObject.transform.localPosition.x <= 0 ?
                m_endObject.transform.localPosition.x : 0;
        }
    }

    //左の座標ならtrueを返します
    public bool IsLeftPosition()
    {
        return (this.m_positionTypeNum == (int)(RhythmDefine.ePOSITIONTYPE.e_POSITIONTYPE_LEFT)) ? true : false;
    }

    public void SetLongTapColor()
    {
        m_baseWSprite.color = Color.white;
    }
}
