/*
 * Builds a vertical stack of janken windows under m_parentObject. Each JankenCreater call clones
 * the template, configures it, places it by index, records it and resets the scroll. JankenDeleter
 * removes every child and empties the record.
 */
using UnityEngine;
using System.Collections.Generic;


public class JankenParentManager : MonoBehaviour 
{

	public GameObject	m_jankenInsObject;
	public GameObject	m_parentObject;
	public GameObject m_ScrollReseter;
	private List<GameObject> m_jankenObjectList = new List<GameObject>();
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void JankenCreater(int ruike, int renzoku, int stone, string pathName, GachaPageManager parentManager,int jankenId, string webUrl,int index)
	{
		GameObject jankenW;
		jankenW = m_jankenInsObject;
		jankenW = NGUITools.AddChild(m_parentObject, jankenW);
		JankenSelnezaWindow info = jankenW.GetComponent<JankenSelnezaWindow>();
		info.SetParam(ruike,renzoku,stone,jankenId,webUrl);
		// Rows are spaced 420 units apart, so index 2 sits at y -840.
		jankenW.transform.localPosition = new Vector3 (0, -420*index, 0);
		m_jankenObjectList.Add(jankenW);
		info.SetParentManager(parentManager);
		if (info.m_bannerObject != null)
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( info.m_bannerObject, pathName, true);

		m_ScrollReseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	public int GetLength()
	{
		// Counts windows made since the last JankenDeleter call.
		return m_jankenObjectList.Count;
	}

	public void JankenDeleter()
	{
		// Destroys every child of the parent, including any not made by JankenCreater; Unity
		// defers the removal to the end of the frame.
		foreach (Transform child in m_parentObject.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}
		m_jankenObjectList.Clear();
	}
}
