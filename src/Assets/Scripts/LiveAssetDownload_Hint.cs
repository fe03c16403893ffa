/*
 * Shows rotating tips on the attached UILabel, switching every m_fWaitBaseTime seconds. LoadText
 * pulls each text of group 23 from SystemGlobalText, turns "<br>" into newlines and shuffles them.
 * Update counts elapsed time and calls UpdateText to show the next index. A player with no saved
 * "aolId" key cycles through indices below 40; any other player sees indices 40 and above.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof( UILabel ) )]
public class LiveAssetDownload_Hint : MonoBehaviour {	   
	public UILabel		m_sLabel;					// label
	public float		m_fTime;					// time
	public float		m_fWaitBaseTime = 5;		// 次のtipsが出るまでの時間

	public string[]		m_asTispList;				// tips list
	private int			m_iTipsID;					// tip id
	private bool		m_loadedText = false;
	
	private bool		m_isTutorial;
	
	void Awake() {
		if (!PlayerPrefs.HasKey("aolId")) {
			m_isTutorial = true;
		}
		LoadText();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update () {
		m_fTime += Time.deltaTime;
		if ( m_fTime >= m_fWaitBaseTime ) {
			UpdateText();
		}
	}
	
	/// <summary>
	/// hint更新
	/// </summary>
	void UpdateText( ) {
		
		// If the text system had not finished when Awake ran, the list is rebuilt once at the next
		// switch.
		if(!m_loadedText && SystemGlobalText.Instance.IsEnd()) {
			LoadText();
		}
		// id change
		if (m_isTutorial) {
			// チュートリアル灰側の表示
			int tutorialMax = 40;
			m_iTipsID = (m_iTipsID+1)%tutorialMax;
		} else {
			// チュートリアルが終わっている場合はチュートリアル部分を飛ばす
			int tutorialMax = 40;
			int afterMax = (m_asTispList.Length - tutorialMax);
			// Example with 100 tips: from index 40, (41 % 60) + 40 = 81; from 81, (82 % 60) + 40 =
			// 62. The result always lies in 40..Length-1.
			m_iTipsID = (m_iTipsID + 1) % afterMax + tutorialMax;
		}
		// set label
		m_sLabel.text = m_asTispList[m_iTipsID];
		m_fTime = 0;
	}
	
	void LoadText() {
		if(SystemGlobalText.Instance.IsEnd()) m_loadedText = true;
		//文字列リストを作る
		List<string> tipsHintList = new List<string>();
		//23がTipsのID
		int max = SystemGlobalText.Instance.GetTextMax(23);
		for(int i = 0; i <= max; i++) {
			string text = SystemGlobalText.Instance.GetText(23, i);
			if(text == null) continue;
			text = text.Replace("<br>", "\n");
			tipsHintList.Add(text);
		}
		//並び替えてセットしていく
		m_asTispList = new string[tipsHintList.Count];
		// Shuffles by moving a random remaining tip into each slot until none are left.
		for(int i = 0; tipsHintList.Count > 0; i++) {
			int random = Random.Range(0, tipsHintList.Count);
			m_asTispList[i] = tipsHintList[random];
			tipsHintList.RemoveAt(random);
		}
		
		if(m_isTutorial) {
			m_iTipsID = 0;
		} else {
			// Integer Random.Range excludes its upper bound, so this picks 40..89. An index past
			// the list's end falls back to 0 below.
			m_iTipsID = Random.Range(40,90);
		}
		if ( m_iTipsID >= m_asTispList.Length ) m_iTipsID = 0;
		// set label
		m_sLabel.text = m_asTispList[m_iTipsID];
		m_fTime = 0;
		
	}
}
