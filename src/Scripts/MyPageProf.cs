using UnityEngine;
using System.Collections.Generic;	// 配列クラスを使うのに必要
using System.Text;					// UTF8インコードに必要

/// <summary>
/// Inspector references for the profile panel: icon, PR label, change buttons, comment slots and
/// the no-comment object.
/// </summary>
public class MyPageProf : MonoBehaviour
{
	public GameObject m_profMyIconObj;
	public UILabel m_profMyPRlabel;
	public GameObject m_profChangeButtonObj;
	public GameObject m_profMyPRChangeButton;
	public GameObject m_profMyIconChangeButton;
	public GameObject m_profCommentButton;
	public GameObject[] m_profUserComment;
	public GameObject m_profNoCommentobj;
	public GameObject m_profMoreCommentButton;

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
}
