/*
 * Fetches the player's tutorial progress. SetFormParam sends the tutorial_get_step request for the
 * current aol_id, and Analysis turns the LIST array into TutorialData entries. Callers read the
 * results through GetTutorialData and GetResultType after Analysis has run.
 */
using UnityEngine;
using CallbackDefs;
using Network;

public class GetTutorialStep_NW : Network_NW_Base
{
	// チュートリアルデータ
	private TutorialData[] m_tutorialSteps;
	// 結果タイプ
	private int m_resultType;

	// Constracta ---------------------------------------------
	public GetTutorialStep_NW() { }

	public TutorialData[] GetTutorialData(){
		return m_tutorialSteps;
	}

	public int GetResultType(){
		return m_resultType;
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
		AddField("func", "tutorial_get_step");
		AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );
		JSONObject jsonObj = stData.jsonApiData.GetField("LIST");
		// Without a LIST field, the step array and result type keep their earlier values.
		if( jsonObj == null ){
			return;
		}
		m_resultType = (int)GetInt("TYPE");
		int count = (int)GetInt("COUNT");
		m_tutorialSteps = new TutorialData[count];
		for (int i = 0; i < count; ++i){
			TutorialData data = new TutorialData();

			// Later GetInt calls read from this entry, so TYPE below is the entry's own type, not
			// the top-level TYPE. COUNT must not exceed the length of LIST.
			SetMainJsonObj(jsonObj[i]);
			data.type = (ETutorialType)GetInt("TYPE");
			// Only one of step or simpliyStep is filled, chosen by type.
			if(data.type == ETutorialType.eStartUp){
				data.step = (ETutorialStep)GetInt("STEP");
			}else if(data.type == ETutorialType.eSimplify || data.type == ETutorialType.eSkip){
				data.simpliyStep = (ETutorialSimpliyStep)GetInt("STEP");
			}
			data.isSkip = GetInt("SKIP") == 1 ? true : false;
            m_tutorialSteps[i] = data;
		}
	}
}
