using UnityEngine;

public class MovieTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// CancelOnInput lets a touch stop the movie before it ends.
		Handheld.PlayFullScreenMovie("op.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
