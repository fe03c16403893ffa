/*
 * Tracks the primary pointer every frame and turns fast drags into a queue of flick directions in
 * keypad form: 8 up, 2 down, 4 left, 6 right, and 7, 9, 1 and 3 for the diagonals. Update records
 * whether the pointer is down and where it is, clears the flick state when a touch begins, and
 * calls UpdateFlick. UpdateFlick measures the move since the previous frame in inches and queues a
 * direction once it has lasted long enough. Callers read the queue with GetInputFlickQueue and
 * empty it with ClearFlickQueue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 入力管理クラス
/// </summary>
public class InputManager : MonoBehaviour 
{
    //--------------------
    /// <summary>
    /// 汎用タッチ情報取得
    /// </summary>
    /// <param name="mouseDown">入力中判定（true: 入力中）</param>
    /// <param name="mousePos">タッチ座標(スクリーン座標系 Input.mousePositionで取れる値)</param>
    //--------------------
    public void GetInputData(out bool mouseDown,out Vector2 mousePos)
    {
        mousePos = (Vector2)Input.mousePosition;
		mouseDown = m_bInputDown;
    }

	private bool m_bInputDown;

	private float m_fDpi;
	private Vector2 m_vPos = Vector2.zero;

	private Vector2 m_vPrevPos;		//	前回
	//フリック検知用

	private int     m_dir;
	private int     m_prevDir;
	private int     m_dirCount;
	private float   m_dirDis;
	//    7 8 9
	//    4 5 6
	//    1 2 3

	private const float cDIR_1_STDEG = 22.0f;
	private const float cDIR_2_STDEG = 68.0f;
	private const float cDIR_3_STDEG = 112.0f;
	private const float cDIR_4_STDEG = 338.0f;
	private const float cDIR_6_STDEG = 158.0f;
	private const float cDIR_7_STDEG = 292.0f;
	private const float cDIR_8_STDEG = 248.0f;
	private const float cDIR_9_STDEG = 202.0f;

	private const float cSA_FLICK_DIS = 0.1f;
	private const float cSA_FLICK_SPD = 5.0f;

	private	Queue	m_FlickQueue = new Queue();


	void Start () 
	{
		// Screen.dpi returns 0 when the device cannot report it, so 96 is used instead and the
		// inch conversion never divides by zero.
		m_fDpi = Screen.dpi;
		if( m_fDpi <= 0.0f )
		{
			m_fDpi = 96.0f;
		}
		Init();
	}

	void Init()
	{
		m_dir = 0;
		m_prevDir = 0;
		m_dirCount = 0;
		m_dirDis = 0;
		m_FlickQueue.Clear();
	}

	// Update is called once per frame
	void Update () 
	{
		m_bInputDown = true;
		m_vPos = Input.mousePosition;
		if ( Input.GetMouseButton(0) == true )
		{//タップしている最中
			if(Input.GetMouseButtonDown(0) == true )
			{ // 今フレームにタップが始まったら
				Init();
			}
			UpdateFlick();
			if( Input.GetMouseButton(0) == true )
			{
            
			}
		}
		else 
		{ //タップしてない
			if( m_FlickQueue.Count != 0 )
			{
            
			}
			m_bInputDown = false;
		}
		//-----------------------------
		//	次のフレームへ
		//-----------------------------
		m_vPrevPos = m_vPos;
	}

	bool UpdateFlick()
	{
		float sa;
		bool ret = false;
		Vector2 v = m_vPos - m_vPrevPos;	//距離(ピクセル)
		float dis = v.magnitude/m_fDpi;		//距離(インチ）
												//速度(インチ/秒) =  距離（インチ） / Time.deltaTime
		sa = dis / Time.deltaTime;
		if(sa > cSA_FLICK_SPD) 
		{
			ret = true;
		}
		else if(sa > (cSA_FLICK_SPD/2))
		{
		}
		if(sa > cSA_FLICK_SPD)
		{
			float deg;
			deg = Mathf.Atan2( (m_vPos - m_vPrevPos).y, (m_vPos - m_vPrevPos).x );
			deg = deg * 180.0f/Mathf.PI ;
			// Adding 180 puts the angle in 0..360: rightward motion lands at 180, upward at 270,
			// leftward at 360 and downward at 90, and the bands below map these to 6, 8, 4 and 2.
			deg += 180;
			if( (deg > cDIR_1_STDEG) && (deg <= cDIR_2_STDEG ))
			{
				m_dir = 1;
			}
			else if( (deg > cDIR_2_STDEG) && (deg <= cDIR_3_STDEG ))
			{
				m_dir = 2;
			}
			else if( (deg > cDIR_3_STDEG) && (deg <= cDIR_6_STDEG ))
			{
				m_dir = 3;
			}
			else if( (deg > cDIR_6_STDEG) && (deg <= cDIR_9_STDEG ))
			{
				m_dir = 6;
			}
			else if( (deg > cDIR_9_STDEG) && (deg <= cDIR_8_STDEG ))
			{
				m_dir = 9;
			}
			else if( (deg > cDIR_8_STDEG) && (deg <= cDIR_7_STDEG ))
			{
				m_dir = 8;
			}
			else if( (deg > cDIR_7_STDEG) && (deg <= cDIR_4_STDEG ))
			{
				m_dir = 7;
			}
			else if( (deg > cDIR_4_STDEG) || (deg <= cDIR_1_STDEG ))
			{
				m_dir = 4;
			}
			// A direction counts only when two consecutive fast frames agree. Their distances add
			// up, and once the total reaches 0.1 inch the direction is queued unless it equals the
			// last queued entry, so a long straight drag adds it once. A change of direction
			// resets the count and the distance.
			if( m_prevDir != 0 )
			{
				if( m_prevDir == m_dir )
				{
					m_dirDis += dis;
					if( m_dirDis < cSA_FLICK_DIS )
					{
						m_dirCount ++;
					}
					else	//指定距離を越えていたら
					{
						m_dirCount = 0;	//初期化してキュー追加
						if( m_FlickQueue.Count != 0 )
						{
							if( (int)m_FlickQueue.ToArray()[m_FlickQueue.Count-1] != m_dir )
							{
								m_FlickQueue.Enqueue( m_dir );
							}
						}
						else
						{
							m_FlickQueue.Enqueue( m_dir );
						}
					}
				}
				else
				{
					m_dirCount = 0;
					m_dirDis = 0;
				}
			}
			m_prevDir = m_dir;
		}
		return ret;
	}

	public Queue GetInputFlickQueue()
	{
		return m_FlickQueue;
	}

	public void ClearFlickQueue()
	{
		m_FlickQueue.Clear();
	}

	public void ResetInput()
	{
	}
}
