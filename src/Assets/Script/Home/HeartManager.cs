/*
 * Shows heart rankings. Start copies up to ten handle names and high scores from each of the six
 * LoadManager.inPutData tables, then fills the labels with table 0. ChangeRanking steps through
 * pages 0 to 2, and after the third page toggles between two UI roots and kind 0 or 1. Update
 * redraws the labels whenever the page changes, using table page + kind*3, and Change2Home returns
 * to the home menu.
 */
using System;
using UnityEngine;

public class HeartManager : MonoBehaviour
{

	/// UIの親オブジェクト
	public GameObject m_UI1;
	public GameObject m_UI2;

	/// ランキング格納用文字列
	public string[,] m_name = new string[6,10];
	public string[,] m_score = new string[6, 10];
	public JSONObject list;

	public int m_kind;
	public int m_page;
	public int m_prevPage;

	private bool m_disp;

	//===================================================
	void Start (){

		// ユーザー名を表示する
		if( GameObject.Find("name") ){
			GameObject.Find("name").GetComponent<UILabel>().text = GameStateManager.g_userName;
		}

		for(int i = 0 ;i< 6 ; i++){

			list = LoadManager.inPutData[i].GetField("LIST");

			// A table whose COUNT is 0 is skipped entirely, leaving its row null.
			if(int.Parse(LoadManager.inPutData[i].GetField("COUNT").ToString()) != 0 ){
				for(int count = 0 ;count < list.list.Count ; count++ ){
					if(count >= 10) break;
					// Trims the quotes that the JSON string value keeps when converted to text.
					m_name[i,count] = list[count].GetField("HANDLE_NAME").ToString().Trim(new char[]{'"'});
					m_score[i,count] = list[count].GetField("HIGH_SCORE").ToString();
				}
			}
		}

		for(int i = 0; i<10 ; i++){
			GameObject.Find("heart_ranking_name_" + (i+1).ToString("D2")).GetComponent<UILabel>().text = m_name[0,i];
			GameObject.Find("heart_ranking_point_" + (i+1).ToString("D2")).GetComponent<UILabel>().text = m_score[0,i];
		}
		GameObject.Find("heart_ranking_stage").GetComponent<UILabel>().text = "ステージ" + (m_page+1);
	}

	//===================================================
	void Update (){
	
		if(m_page != m_prevPage){
			
			for(int i = 0; i<10 ; i++){
				// Example: kind 1 on page 2 reads table 5.
				GameObject.Find("heart_ranking_name_" + (i+1).ToString("D2")).GetComponent<UILabel>().text = m_name[m_page + (m_kind*3),i];
				GameObject.Find("heart_ranking_point_" + (i+1).ToString("D2")).GetComponent<UILabel>().text = m_score[m_page + (m_kind*3),i];
			}
			GameObject.Find("heart_ranking_stage").GetComponent<UILabel>().text = "ステージ" + (m_page+1);
		}
		m_prevPage = m_page;
	}


	//===================================================
	public void ChangeRanking (){
		SoundManager.Instance.PlaySE((int)EnSE.Select);

		m_page++;

		// After page 2 the page wraps to 0 and the kind flips, so the first wrap shows UI2 with
		// tables 3 to 5. The page change from 2 to 0 also triggers the redraw.
		if( m_page >= 3){
			if(m_disp){
				m_UI1.SetActive(true);
				m_UI2.SetActive(false);
				m_disp = false;
				m_kind = 0;
			}
			else{
				m_UI1.SetActive(false);
				m_UI2.SetActive(true);
				m_disp = true;
				m_kind = 1;
			}

			m_page = 0;
		}
		
	}

	//===================================================
	public void Change2Home (){
		SoundManager.Instance.PlaySE((int)EnSE.Select);

		GameStateManager.LoadLevel("HomeMenu", false);
	}
}
