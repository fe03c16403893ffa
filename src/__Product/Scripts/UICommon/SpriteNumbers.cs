/*
 * Shows an integer as one sprite per digit plus comma sprites. Each digit's sprite name is built
 * from a prefix, the digit and a suffix.
 */
using UnityEngine;

public class SpriteNumbers : MonoBehaviour 
{
    public UISprite[] m_Numbers; // 桁を表す
    public UISprite[] m_conmas;  //　コンマを表す
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetNumber(int number, string head, string foot)
    {
        string numString = number.ToString();
        const float digMax = 3;
        int numLen = numString.Length;
        int curDigit = 0;
        for (int i = 0; i < m_Numbers.Length; i++)
        {
            if (numLen > i)
            {
                // Slot i holds the i-th digit from the right. For 1234, i=0 gives 4 and i=2 gives
                // 1234/100%10 = 2.
                curDigit = (number / (int)(Mathf.Pow(10, i))) % 10;
                m_Numbers[i].gameObject.SetActive(true);
                m_Numbers[i].spriteName = head + curDigit.ToString() + foot;
            }
            else
            {
                m_Numbers[i].gameObject.SetActive(false);
            }
        }

        for(int i =0; i < m_conmas.Length; i++)
        {
            // Comma i appears only when the string is longer than 3*(i+1) characters. For 1234
            // (length 4) comma 0 shows and comma 1 (needs more than 6) stays hidden.
            if(numLen > (i + 1) * digMax)
            {
                m_conmas[i].gameObject.SetActive(true);
            }
            else
            {
                m_conmas[i].gameObject.SetActive(false);
            }
        }
    }
}
