using UnityEngine;

/// <summary>
/// Declares no fields, and its Start and Update do nothing.
/// </summary>
public class RankingSortItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
