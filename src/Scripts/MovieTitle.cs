using UnityEngine;

/// <summary>
/// タイトル動画のシーン(StartLoad の次、Title の前)
/// MovieScene と同じく、Proライセンス起動時はタイトル動画を再生し、Freeライセンス起動時はスキップしてタイトルへ進む
/// </summary>
public class MovieTitle : MonoBehaviour {

	public CriMovie m_criMovie;

	void Start () {
		SoundManager.Instance.StopBGM ();
		if (Application.HasProLicense ()) {
			// CRI Movie
			GameObject Obj = Instantiate (Resources.Load ("CRI/Movie/CRIMovieObject")) as GameObject;
			m_criMovie = Obj.GetComponent<CriMovie>();
			m_criMovie.Play(CriMovie.EMovieType.eMOVIE_OP);
		}
	}

	void Update () {
		if (Application.HasProLicense ()) {
			// クリックでのスキップ可
			if (m_criMovie.IsEnd () || Input.anyKeyDown) {
				m_criMovie.StopMovie ();
				GameStateManager.LoadLevel ("Title");
			}
		} else {
			// プレーヤー再生を使わない時は1フレーム経過で次に進む
			GameStateManager.LoadLevel ("Title");
		}
	}
}
