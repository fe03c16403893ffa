/*
 * Scrolls the label's GameObject left at m_speed units per second each frame, and jumps it back to
 * m_textLength once it has travelled past the left limit, so the text loops.
 */
using UnityEngine;

public class ScrollLabel : MonoBehaviour 
{ 
	string m_text;
	
	float m_timer;
	float m_resetTimer;

	float m_posX;
	public float m_length = 150.0f;//テキストを流す幅
	public float m_charLength = 20.0f;
	float m_speed = 150.0f;
	float m_textLength = 1136f; // ここにTextが動く距離を入れる
	
   void Start () 
   { 
                
   } 

   void Update () 
   { 
		m_length = GetComponent<UILabel>().text.Length * m_charLength;

        // The limit grows with the text, for example 10 characters × 20 gives m_length 200, so the
        // reset happens at -(200 + 1136) = -1336.
        if (transform.localPosition.x <= -(m_length + m_textLength))//テキストが流れ切ったら開始位置へ戻す
        {

			m_posX = gameObject.transform.localPosition.x;
            m_posX = m_textLength;

        }
        else
        {
            m_posX = gameObject.transform.localPosition.x - m_speed * Time.deltaTime;
        }

        gameObject.transform.localPosition = new Vector3(m_posX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

   } 
}
