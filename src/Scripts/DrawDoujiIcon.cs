/*
 * Draws a sprite that spans two icons. After Init it follows the left icon's local y, and its
 * scale is the current horizontal distance between the icons divided by the distance between the
 * two listener objects measured at Reset. It hides itself once either icon is inactive or has
 * m_endFlag set. The parent template copy stays transparent and skips all of this.
 */
using UnityEngine;

public class DrawDoujiIcon : MonoBehaviour 
{
	private GameObject m_leftObject;
	private GameObject m_rightObject;

	public GameObject m_leftListener;
	public GameObject m_rightListener;

	private float m_scale;

	public bool m_parentFlag;
	private bool m_initFlag;

	private float m_pointWidth;

	// Use this for initialization
	void Start () 
	{
		Reset();
	}

	void Reset()
	{
		// The template (m_parentFlag) is fully transparent, and copies are opaque.
		this.gameObject.GetComponent<UISprite>().alpha = ( m_parentFlag == false ) ? 1.0f : 0.0f;
		
		Vector3 v = ( m_leftListener.transform.position - m_rightListener.transform.position );
		// This is the width that maps to scale 1. For example, listeners 200 apart and icons 100
		// apart give scale 0.5.
		m_pointWidth = Mathf.Abs( v.x );
	}

	// Update is called once per frame
	void Update ()
	{
		// 親アイコンの場合
		if( m_parentFlag )
		{
			return;
		}

		// リセットされた場合
		if( !m_initFlag )
		{
			return;
		}

		// アイコンが舞い飛んだ場合
		if( !m_leftObject.activeSelf || !m_rightObject.activeSelf || m_leftObject.GetComponent<RhythmIconControl>().m_endFlag || m_rightObject.GetComponent<RhythmIconControl>().m_endFlag )
		{	
			// 消去
			this.gameObject.SetActive(false);
			return;
		}

		// 位置の制御
		float baseObjPosY = m_leftObject.transform.localPosition.y;
		this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , baseObjPosY , this.gameObject.transform.localPosition.z );

		float x = m_leftObject.transform.position.x - m_rightObject.transform.position.x;
		float length = Mathf.Abs( x );

		m_scale = length / m_pointWidth;
		
		this.gameObject.transform.localScale = new Vector3( m_scale , m_scale , this.gameObject.transform.localScale.z );
	}

	/**
	 *	情報を初期化する
	 * 
	 * 	@param[in]	GameObject	リードスライダー
	 * 	@param[in]	GameObject	おさえスライダー
	 * 	@param[in]	int			表示深さ
	 * 	
	 * 	@return		void
	 */
	public void Init( GameObject leftObj , GameObject rightObj , int d )
	{
		m_parentFlag = false;
		this.gameObject.SetActive( true ) ;
		// Reset runs before the icons are assigned, so the reference width is measured from the
		// listeners' positions at the moment of this call.
		Reset();

		m_leftObject = leftObj;
		m_rightObject = rightObj;

		// リセット完了
		m_initFlag = true;

		// １フレーム動作させてポジションを決める
		float x = m_leftObject.transform.position.x - m_rightObject.transform.position.x;
		float length = Mathf.Abs( x );
		// The scale is computed here but reaches localScale only on the next Update.
		m_scale = length / m_pointWidth;

		this.gameObject.GetComponent<UISprite>().depth = d;
	}
}
