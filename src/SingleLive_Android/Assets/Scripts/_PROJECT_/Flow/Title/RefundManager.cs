/*
 * Lets the player request a takeover code from the title screen and then shows it in a dialog.
 * Start finds the Base and PassSetEndDialog children by name and routes the three buttons to
 * ButtonClick. Pressing SettingButton calls PublishTakeOverCodeAPI and switches m_connectState to
 * End; Update polls until IsAccessEnd is true, then opens the dialog with the account ID and code
 * and returns to Wait.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 返金関連の処理クラス
/// </summary>
public class RefundManager : MonoBehaviour
{

	/// <summary>
	/// 通信の状態
	/// </summary>
	enum ConnectState { 
		Wait,	//通信待ち状態
		End		//通信終了
	}

	/// <summary>
	/// Starts as Wait, the enum's default value, so no polling happens until SettingButton is
	/// pressed.
	/// </summary>
	private ConnectState m_connectState;			//通信の状態

	// 初期参照関連 ////////////////
	public GameObject m_baseCanvas;
	/// <summary>
	/// キャンバスオブジェクト
	/// </summary>
	private GameObject m_baseObj;

	/// <summary>
	/// パスワード設定完了ダイアログ
	/// </summary>
	private GameObject m_passSetEndDialog;

	private bool m_dialogFlg;


	void Start ()
	{
		m_dialogFlg = false;

		// 各Objectの参照取得
		m_baseObj = m_baseCanvas.transform.FindChild("Base").gameObject;
		m_passSetEndDialog = m_baseCanvas.transform.FindChild("PassSetEndDialog").gameObject;

		// Buttonにイベントの追加
		m_baseObj.transform.FindChild("SettingButton").GetComponent<Button>().onClick.AddListener(() =>
			{
				ButtonClick( "SettingButton" );
			}
		);
		m_passSetEndDialog.transform.FindChild("WebButton").GetComponent<Button>().onClick.AddListener( ()=>
			{
				ButtonClick( "WebButton" );
			}
		);
		m_passSetEndDialog.transform.FindChild( "CloseButton" ).GetComponent<Button>().onClick.AddListener(()=>
			{
				ButtonClick( "CloseButton" );
			}
		);

		m_passSetEndDialog.SetActive( false );

	}


	void Update ()
	{
		switch( m_connectState ){
		case ConnectState.Wait:

			break;
		case ConnectState.End:

			// パスワードが取得できていること
			if( InitialInput_NW_Manager.GetInst().IsAccessEnd() ){
				DialogOpen();

				m_connectState = ConnectState.Wait;
			}

			break;
		}
	}



	#region <<プライベート関数群>>

	/// <summary>
	/// ボタンクリック時のメソッド
	/// </summary>
	/// <param name="name">ボタン名</param>
	private void ButtonClick( string name )
	{
		// A second request is ignored while the dialog is open or a request is still pending.
		if ( ( !m_dialogFlg ) &&
			( name == "SettingButton" ) &&
			( m_connectState == ConnectState.Wait ) ) {
			InitialInput_NW_Manager.GetInst().PublishTakeOverCodeAPI();
			m_connectState = ConnectState.End;
		}
		else if ( name == "WebButton" ) {
			// Opens the page in the system browser regardless of dialog or connection state.
			Application.OpenURL("https://refund.example/page/web/refund/top.php");
		}
		else if ( name == "CloseButton") { 
			DialogClose();
		}
	}


	/// <summary>
	/// パスワード表記ダイアログ表示
	/// </summary>
	private void DialogOpen()
	{

		m_passSetEndDialog.SetActive( true );
		m_dialogFlg = true;

		// The dialog is activated before its texts are written; children named AOLID and Code must
		// exist and carry a Text component.
		m_passSetEndDialog.transform.FindChild("AOLID").GetComponent<Text>().text =
			"AOL_ID: " + GameStateManager.GetAolId();

		m_passSetEndDialog.transform.FindChild("Code").GetComponent<Text>().text =
			"引き継ぎコード: " + InitialInput_NW_Manager.GetInst().GetTakeOverCode();
	}

	/// <summary>
	/// パスワード表記ダイアログ破棄
	/// </summary>
	private void DialogClose()
	{
		m_passSetEndDialog.SetActive( false );
		m_dialogFlg = false;
	}

	#endregion
}
