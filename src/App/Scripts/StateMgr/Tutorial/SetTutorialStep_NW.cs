/*
 * Sends one tutorial progress record to the server. SetParam must be called before the form is
 * built, because SetFormParam reads m_settingData. The reply is only set as the main JSON object.
 */
using UnityEngine;
using CallbackDefs;
using Network;

public class SetTutorialStep_NW : Network_NW_Base
{
	// 設定チュートリアルデータ
	private TutorialData m_settingData;

	// Constracta ---------------------------------------------
	public SetTutorialStep_NW() { }

	public void SetParam(TutorialData data){
		m_settingData = data;
	}

	// protected & private method -----------------------------
	/**
	 * NW制御初期化処理
	 */
	protected override void InitNetwork() { }

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Login_NW : START");

		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "tutorial");
		AddField("func", "tutorial_set_step");
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("type", (int)m_settingData.type);
		 // The single step field carries either the startup step or the simplified step, depending
		 // on type. Other types send no step.
		 if(m_settingData.type == ETutorialType.eStartUp){
			AddField("step", (int)m_settingData.step);
		}else if(m_settingData.type == ETutorialType.eSimplify || m_settingData.type == ETutorialType.eSkip){
			AddField("step", (int)m_settingData.simpliyStep);
		}
		// The skip value comes from the global flag, not from the data's isSkip.
		AddField("skip", GameStateManager.g_isSkipTutorial == true ? 1 : 0);
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );
	}
}
