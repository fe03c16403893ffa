using UnityEngine;
using System.Collections;

/// <summary>
/// NetWorkManager
/// </summary>
public class NetWorkManager : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{
		// Posts the device's unique identifier as "guid" to the API path and waits for it. The
		// response is not read.
		WWWForm form = new WWWForm();
		form.AddField( "guid", SystemInfo.deviceUniqueIdentifier );

		WWW www = new WWW(GameDefine.GetServerPath_API(), form);

		yield return www;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
