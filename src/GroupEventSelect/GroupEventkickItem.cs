/*
 * Shows one member's handle in the kick list and keeps the entry and manager passed in; the check
 * button toggles a mark.
 */
using UnityEngine;

public class GroupEventkickItem : MonoBehaviour {

	public TheaterDatailInfo	m_detailInfo;
	public UILabel				m_name_text;
	public GameObject			m_cheak_mark;
	public GroupEventKickManager m_manager;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//もらった情報を登録する
	public void SetDetailInfo( TheaterDatailInfo t_data, GroupEventKickManager t_manager ){
		m_detailInfo = t_data;
		m_name_text.text = t_data.m_handle;
		m_manager = t_manager;
	}

	//チェックボタンを押した時の処理・チェックマークの表示を切り替える
	public void OnCheaak(){
		// Each press flips the mark, so a second press restores it.
		m_cheak_mark.SetActive(!m_cheak_mark.activeSelf);
	}




}
