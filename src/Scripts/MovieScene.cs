using UnityEngine;

/// <summary>
/// 動画リソースをインゲーム再生するシーン
/// Proライセンス起動時は所定の動画リソースを再生する
/// Freeライセンス起動時はスキップして同じコードで遷移する(ビルドで止まるのを防ぐための処置)
/// </summary>
public class MovieScene : MonoBehaviour {

	public CriMovie m_criMovie;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		SoundManager.Instance.StopBGM ();
		// m_criMovie is assigned only here, so Update repeats this license check before touching
		// it.
		if (Application.HasProLicense ()) {
			// CRI Movie
			GameObject Obj = Instantiate (Resources.Load ("CRI/Movie/CRIMovieObject")) as GameObject;
			m_criMovie = Obj.GetComponent<CriMovie>();
			m_criMovie.Play(GameStateManager.g_movieType);
		}
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
		if (Application.HasProLicense ()) {
			if (GameStateManager.g_movieNotSkipFlag) {
				// クリックでのスキップ不可
				if (m_criMovie.IsEnd ()) {
					// Cleared before leaving, so a later movie can be skipped unless the flag is
					// set again.
					GameStateManager.g_movieNotSkipFlag = false;
					m_criMovie.StopMovie ();
					GameStateManager.LoadLevel (GameStateManager.g_nextSceneName);
				}
			} else {
				// クリックでのスキップ可
				if (m_criMovie.IsEnd () || Input.anyKeyDown) {
					m_criMovie.StopMovie ();
					GameStateManager.LoadLevel (GameStateManager.g_nextSceneName);
				}
			}
		} else {
			// プレーヤー再生を使わない時は1フレーム経過で次に進む
			GameStateManager.LoadLevel (GameStateManager.g_nextSceneName);
		}
	}
}
