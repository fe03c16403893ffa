using UnityEngine;

public class testtxtt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Shows UserOperation.debugStr every frame. This needs a UILabel on the object.
        gameObject.GetComponent<UILabel>().text = UserOperation.debugStr;
	}
}
