using UnityEngine;

public class UnitNameInput : MonoBehaviour {

	//ユニットNoの取得
	public int m_unitNo;

	//UIの取得
	public UIInput m_input;

	//ユニット編成マネージャーの取得
	public UnitChangeManager m_manager;

	// Use this for initialization
	void Start () 
	{
		//初期表示のユニット名の表記
		m_input.defaultText = GameStateManager.g_unitName[m_unitNo];
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	//ユニット名の決定
	public void Decide()
	{
		//ユニット編成数分ループ処理
		for (int i = 0; i < 5; ++i)
		{
			//i=unitNoに一致した場合はこの処理は行わない。
			if (i == m_unitNo)
			{
				// A unit may keep its own name, so its own slot is not compared.
				continue;
			}
			
		//他のユニット名と重複した場合は以下の処理
		if (m_manager.m_unitName[i] == m_input.value)
		{ 
			//ポップアップ表示の生成
			PopUpManager.Instance.Create((int)PopUpManager.PopupWindowType.eTYPE_A, -1, false);
			//「そのユニット名は既に登録されています」
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.eTable.eTABLE_MESSAGE, 484));
			//ボタンタイプの設定
			PopUpManager.Instance.ChangeButtonType(2);
			//編集された箇所の変更
			m_input.value = GameStateManager.g_unitName[m_unitNo];
			// On a duplicate name the input goes back to the saved global name and nothing is
			// stored.
			return;
			}
		}
		
		//重複しなかった場合、編集されたユニット名を保存
		m_manager.m_unitName[m_unitNo] = m_input.value;
		// The saved name becomes the default text so the field shows it after editing.
		m_input.defaultText = m_manager.m_unitName[m_unitNo];
	}
	
}
