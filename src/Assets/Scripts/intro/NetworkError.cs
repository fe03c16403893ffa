/*
 * Shows an error pop-up and reacts to its button. For a version failure, each press reopens the
 * update pop-up, opens the Android store URL and leaves the step at enWait. For any other error, a
 * press sends an InvateCode request, and Title loads once the access ends.
 */
using UnityEngine;

public class NetworkError : MonoBehaviour
{
	private enum enErrorStep
	{
		enPopUp,
		enWait,
		enCheck
	}

    // Use this for initialization
    void Start()
    {
		SoundManager.Instance.StopBGM();
    }
    /// <summary>
    /// Defaults to enPopUp, the first member, so the pop-up opens on the first Update.
    /// </summary>
    private enErrorStep m_step;

    // Update is called once per frame
    void Update()
    {
        switch (m_step)
        {
            case enErrorStep.enPopUp:
				if( GameStateManager.m_errorCode == EResCode.eRES_FAILED_VERSION )
				{
					OpenUpdatePopUp();
				}
				else
				{
					PopUpManager.Instance.Create(0);
					// 詳細が空なら通信エラーの既定文言
					PopUpManager.Instance.ChangeLabel(string.IsNullOrEmpty(GameStateManager.g_errorMessage) ? SystemGlobalText.Instance.GetText(0, 1) : GameStateManager.g_errorMessage);
            		PopUpManager.Instance.ChangeButtonType(2);
				}
                m_step = enErrorStep.enWait;
                break;

            case enErrorStep.enWait:

                // A press is read as an m_returnData value of 0 or more.
                if (0 <= PopUpManager.Instance.m_returnData)
                {
					if( GameStateManager.m_errorCode == EResCode.eRES_FAILED_VERSION )
					{
						OpenUpdatePopUp();
						// The step is not advanced here, so a version failure keeps this screen
						// open.
						Application.OpenURL(DataBase.GetUrl( eTEXT_INFO.eANDROID_STORE ));
					}
					else
					{
	                    StartLoad_NW_Manager.GetInst().InvateCode();
						m_step = enErrorStep.enCheck;
					}
				}
                break;

            case enErrorStep.enCheck:

                if (StartLoad_NW_Manager.GetInst().IsAccessEnd())
                {
				    GameStateManager.LoadLevel("Title");
				}
                break;

        }
    }
	
	private void OpenUpdatePopUp()
	{
		PopUpManager.Instance.Create(0);
		PopUpManager.Instance.ChangeLabel(GameStateManager.g_errorMessage);
        PopUpManager.Instance.ChangeButtonType(4);
	}
}
