/*
 * Shows the intro labels for a live (song title, difficulty, lyricist and composer, level), plays
 * the intro animation on Start, and destroys the listed objects once it stops.
 */
using UnityEngine;

/// <summary>
/// スタート時に出力される歌名などが出るやつ
/// </summary>
public class StartLabelManager : MonoBehaviour {
    public GameObject musicNameObject;
    public GameObject musicDifObject;
    public GameObject m_musicComposer;
    public GameObject m_lvObject;
    public Animation m_Animation;
    public GameObject [] m_DestroyObject;

	void Start () {
        m_Animation.Play();
	}
	
	void Update () {
        if (!m_Animation.isPlaying) {
            for (int i = 0; i < m_DestroyObject.Length; i++) {
                DestroyObject(m_DestroyObject[i]);
            }
        }
	}

    /// <summary>
    /// Only the title uses songNo; the difficulty text, credits and level come from
    /// GameStateManager.g_LiveData.
    /// </summary>
    public void SetLavel(int songNo, int difficultNum) {
        musicNameObject.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText((int)CsvId.LiveTitle, songNo);
        musicDifObject.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText((int)CsvId.LiveLevel, GameStateManager.g_LiveData.StageNo);
        // Produces "作詞 : <lyricist> 作曲 : <composer>".
        m_musicComposer.GetComponent<UILabel>().text = "作詞 : " + SystemGlobalText.Instance.GetText((int)CsvId.LiveLyricist, GameStateManager.g_LiveData.SongNo) + " 作曲 : " + SystemGlobalText.Instance.GetText((int)CsvId.LiveComposer, GameStateManager.g_LiveData.SongNo);
        m_lvObject.GetComponent<UILabel>().text = "Lv:" + GameStateManager.g_LiveData.StageLv.ToString();
    }
}
