/*
 * Holds one row of the head/body table parsed by CharacterCreate.HeadBodyRead; every field
 * defaults to 0.
 */
using UnityEngine;

public class HeadBodyData
{
	public int m_headNum;
	public int m_bodyNum;
	public int m_bodyModelNum;
	public int m_acNum;
	
	public HeadBodyData(){
		m_bodyNum = 0;
		m_headNum = 0;
		m_bodyModelNum = 0;
		m_acNum = 0;
	}
	public HeadBodyData(int head, int body, int model, int ac):this(){
		m_headNum = head;
		m_bodyNum = body;
		m_bodyModelNum = model;
		m_acNum = ac;
	}
}
