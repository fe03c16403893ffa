/*
 * Shows the maintenance screen and returns to Title after a retry. When the error code is
 * eFAILED_SURPRISE, Update first loads an animation clip and up to seven optional textures from
 * asset bundles, with paths taken from DataBase.g_MaintenaceImageData. Only then does it show the
 * screen and the retry button and play the in-animation. For any other code it starts directly in
 * the waiting step. A retry press, recorded by PushRetry, sends an InvateCode request, and Title
 * loads once that access ends.
 */
using UnityEngine;

public class MaintenanceManager : MonoBehaviour
{
	private enum enErrorStep
	{
		enLoadInit,
		enLoadWait,
		enLoadTextureWait,
		enWait,
		enCheck
	}

	/// <summary>
	/// Set by PushRetry and consumed by the enWait step. It is cleared just before the retry button
	/// is shown, so any earlier press is dropped.
	/// </summary>
	private bool m_pushCheckButton;

	public GameObject m_retryButton;
	public GameObject m_directionPivot;

	public UITexture m_bgTex;
	public UITexture m_FingerTex;
	public UITexture m_webButtonTex;
	public UITexture m_NextEventTex;
	public UITexture m_DecideTex;
	public UITexture m_EmergencyTex;
	public UITexture m_photoTex;

	public GameObject m_bgObj;
	public GameObject m_FingerObj;
	public GameObject m_webButtonObj;
	public GameObject m_NextEventObj;
	public GameObject m_DecideObj;
	public GameObject m_EmergencyObj;
	public GameObject m_photoObj;

	public UILabel m_MessageLabel;
	public GameObject m_announce;
	
	public AnimationController m_anim;

	//ステップ
    private enErrorStep m_step = enErrorStep.enWait;

    // Use this for initialization
    void Start()
    {
		// Kept hidden until the loaded assets are in place.
		m_directionPivot.SetActive(false);
		
		SoundManager.Instance.StopBGM();
		
		m_step = enErrorStep.enWait;

		// Only this error code takes the asset-loading path; any other code stays at enWait with
		// the retry button as it is.
		if ( GameStateManager.m_errorCode == EResCode.eFAILED_SURPRISE )
		{
			m_step = enErrorStep.enLoadInit;
			m_retryButton.SetActive(false);
		}
		
		// The announcement web view opens only when the first-maintenance flag is false and a
		// maintenance URL is set.
		if( GameStateManager.g_firstMaintenanceFlag==false && GameStateManager.g_maintenanceURL!=null && GameStateManager.g_maintenanceURL!=string.Empty )
		{
			m_announce.SetActive(true);
			m_announce.GetComponent<Webview>().SetBgElement(1);
			m_announce.GetComponent<Webview>().m_Url = GameStateManager.g_maintenanceURL;
		}
		
		m_MessageLabel.text = DataBase.g_MaintenaceImageData.m_Message;
    }

    // Update is called once per frame
    void Update()
    {
        switch (m_step)
        {
		case enErrorStep.enLoadInit:
		
			// Waits for any running bundle load to finish before requesting the animation bundle.
			if( !AssetBundleCtrl.sInstance.isLoading() )
			{
				AssetBundleCtrl.sInstance.requestAsset( DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_AnimationPass );
				m_step = enErrorStep.enLoadWait;
			}
		
			break;
			
		case enErrorStep.enLoadWait:
			
			// Checks only this bundle's path. Its first resource is cast to the clip used as the
			// in-animation.
			if( !AssetBundleCtrl.sInstance.isLoading( DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_AnimationPass ) )
			{
				System.Object[] objs = AssetBundleCtrl.sInstance.getResource(DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_AnimationPass);
				m_anim.inAnimationClip = (AnimationClip)objs[0];
				
				// Each texture below follows the same rule. A non-empty path adds an
				// AttachAssetBundleTexture that loads into the matching UITexture and shows its
				// object. An empty path hides the object.
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_bgTexPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_bgTexPass, true );
					m_bgObj.SetActive(true);
				}
				else
				{
					m_bgObj.SetActive(false);
				}
				
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_fingerTexPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_FingerTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_fingerTexPass, true );
					m_FingerObj.SetActive(true);
				}
				else
				{
					m_FingerObj.SetActive(false);
				}
				
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_webButtonTexPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_webButtonTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_webButtonTexPass, true );
					m_webButtonObj.SetActive(true);
				}
				else
				{
					m_webButtonObj.SetActive(false);
				}
				
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_NextEventTexPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_NextEventTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_NextEventTexPass, true );
					m_NextEventObj.SetActive(true);
				}
				else
				{
					m_NextEventObj.SetActive(false);
				}
				
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_DecideTexPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_DecideTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_DecideTexPass, true );
					m_DecideObj.SetActive(true);
				}
				else
				{
					m_DecideObj.SetActive(false);
				}
				
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_EmergencyPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_EmergencyTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_EmergencyPass, true );
					m_EmergencyObj.SetActive(true);
				}
				else
				{
					m_EmergencyObj.SetActive(false);
				}
				
				if( !string.IsNullOrEmpty( DataBase.g_MaintenaceImageData.m_PhotoPass ) )
				{
					gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_photoTex, DataBase.g_MaintenaceImageData.m_passHead+DataBase.g_MaintenaceImageData.m_PhotoPass, true );
					m_photoObj.SetActive(true);
				}
				else
				{
					m_photoObj.SetActive(false);
				}
				
				m_step = enErrorStep.enLoadTextureWait;
			}
			
			break;
			
			case enErrorStep.enLoadTextureWait:
			
			// No path is passed here, so this waits until every pending load is done, including
			// the textures just queued.
			if( !AssetBundleCtrl.sInstance.isLoading() )
			{
				m_directionPivot.SetActive(true);
				
				m_step = enErrorStep.enWait;
				m_pushCheckButton = false;
				m_retryButton.SetActive(true);
				
				m_anim.PlayInAnimation();
			}
			
			break;
			
            // Clears the flag before sending, so one press makes one request.
            case enErrorStep.enWait:
                if (m_pushCheckButton)
                {
                    m_pushCheckButton = false;
                    StartLoad_NW_Manager.GetInst().InvateCode();
					m_step = enErrorStep.enCheck;
				}
                break;

            // Title loads as soon as the access ends; the result of the access is not checked
            // here.
            case enErrorStep.enCheck:
                if (StartLoad_NW_Manager.GetInst().IsAccessEnd())
                {
				    GameStateManager.LoadLevel("Title");
				}
                break;

        }
    }

	private void PushRetry()
	{
		m_pushCheckButton = true;
	}
	
	private void PushCMButton()
	{
		// Opens the web URL stored in the maintenance image data.
		Application.OpenURL(DataBase.g_MaintenaceImageData.m_WebURL);
	}
}
