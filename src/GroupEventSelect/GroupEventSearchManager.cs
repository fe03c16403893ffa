/*
 * Reads a theater ID typed by the player and reloads the group_event scene with it as the search
 * filter. Cancel reloads the same scene without touching the filter.
 */
using UnityEngine;

/// <summary>
/// グループイベント　劇場検索
/// </summary>
public class GroupEventSearchManager : MonoBehaviour
{
	public GameObject			m_TextInput;
	public GameObject			m_InputLabel;
	public GameObject			m_commonObj;

	private enum E_STEP
	{
		e_NONE,
		e_GO_HOME,
	}

	// Use this for initialization
	void Start ()
	{
		m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);
		m_InputLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 604);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	// 戻る時
	void PressReturn()
	{
	}

	//検索ボタンを押した
	void PressSearch()
	{
		if(m_TextInput.GetComponent<UIInput>().value.Length > 0){
			int use;
			bool success = System.Int32.TryParse( m_TextInput.GetComponent<UIInput>().value, out use );
			// Only text that parses to a positive int is accepted; "0", "-5" or "abc" leave the
			// screen unchanged.
			if(success && use > 0){
				GameStateManager.g_searchID		= use;
				GameStateManager.LoadLevel( "group_event", false );
			}
		}
	}

	//キャンセルボタンで劇場一覧へ
	void PressCancel()
	{
		GameStateManager.LoadLevel( "group_event", false );
	}

	//入力可能かどうか？
	void SetEnableInput( bool enable )
	{
		m_TextInput.GetComponent<UIInput>().enabled = enable;
	}
}
