using UnityEngine;

/// <summary>
/// Only holds a public NetWorkManager reference. It has no behaviour of its own.
/// </summary>
public class NetworkTest : MonoBehaviour 
{
	public NetWorkManager test;
	

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
 
	}
}
