/*
 * Drives one row of the group event bulletin board. SetData fills the avatar, name, rank, comment
 * and age labels, and the public methods start a report, a delete or a profile view. Each action
 * is a step machine polled in Update: confirmation popup, network request, polling the network
 * manager until it finishes, result popup, then back to eMain. An action starts only when both the
 * item and the shared GroupEventBBSManager are in eMain. The item then changes the manager's step,
 * so other items sharing that manager refuse actions until this one finishes.
 */
using UnityEngine;

public class GroupEventBBSItem : MonoBehaviour 
{
	/// <summary>
	/// eDelete and eReport wait on the confirmation popup before anything is sent, the Wait steps
	/// poll a network manager, and ePopup waits for the result popup to be closed.
	/// </summary>
	public enum BBS_Step
	{
		eNone = 0,
		eMain,
		eReportWait,
		eDeleteWait,
		ePopup,
		eMyPageInfoWait,
		eProfileCommentWait,
		eProfile,

		//Popup処理用
		eDelete,
		eReport
	};

	//コマンド
	public BBS_Step m_step;
	/// <summary>
	/// Row data from the board; SetData stores it and may overwrite its avatar id.
	/// </summary>
	public GroupEventBBSData m_info;
	/// <summary>
	/// Its m_step is the gate every action checks before starting and sets while running.
	/// </summary>
	public GroupEventBBSManager m_manager;
	public MyPageInfo m_mypage_info;
	public ProfileComment m_profile_comment;

	//アバター画像
	public UITexture m_MyIcon;
	//生成時間ラベル
	public UILabel m_create_time;
	//コメントラベル
	public UILabel m_comment_text;
	//ランクラベル
	public UILabel m_rank_text;
	//名前ラベル
	public UILabel m_name_text;

	//サーバー時間
	public int m_Server_time;
	//リザルト時エラー
	public int m_error;
	//削除した時Flg
	public bool m_deleteSelectFlag;
	/// <summary>
	/// Where to go after a failed request, as returned by the server. The ePopup step routes on it,
	/// and it is cleared to empty after every result popup.
	/// </summary>
	public string m_resume = string.Empty;
	
	//1970年1月1日の日付を調べる為の定数
	private static readonly System.DateTime m_unix_time = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

	// Use this for initialization
	void Start () 
	{
		// Starting idle lets CreateProfile, PushTuhou and PushDelete accept input.
		m_step = BBS_Step.eMain;
		m_deleteSelectFlag = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Polled every frame; each case waits on an external result or moves on, so no step blocks
		// the frame.
		switch(m_step)
		{
			case BBS_Step.eMain:
				break;
				
			case BBS_Step.eReportWait:
				// An error shows the server's message and keeps its resume target, while success
				// shows the localized report text. Both go to ePopup.
				if(GroupEventBBS_NW_Manager.GetInst().IsAccessEnd())
				{
					m_error = GroupEventBBS_NW_Manager.GetInst().GetReportError();
					
					if(m_error != GroupEventDefine.GroupEventBBSConst.GROUP_EVENT_BBS_ERROR_NONE)
					{
						m_resume = GroupEventBBS_NW_Manager.GetInst().GetReportErrorResume();
						
						m_step = BBS_Step.ePopup;
						PopUpManager.Instance.Create((int)PopUpManager.format.OK);
						PopUpManager.Instance.ChangeLabel(GroupEventBBS_NW_Manager.GetInst().GetReportErrorMessage());
						PopUpManager.Instance.ChangeButtonType((int)PopUpManager.POP_TYPE.POP_TYPE_NORMAL);
					}
					else
					{
						m_resume = string.Empty;
						
						m_step = BBS_Step.ePopup;
						PopUpManager.Instance.Create((int)PopUpManager.format.OK);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_GROUPEVENT_BBS_REPORT_SUCCEEDED));
						PopUpManager.Instance.ChangeButtonType((int)PopUpManager.POP_TYPE.POP_TYPE_NORMAL);
					}
				}
				break;
			case BBS_Step.eDeleteWait:
				// The delete result is a GroupEventBBSInfo whose m_status is the error code; its
				// m_resume and m_error_msg are used only on failure.
				if(GroupEventBBS_NW_Manager.GetInst().IsAccessEnd())
				{
					GroupEventBBSInfo info = GroupEventBBS_NW_Manager.GetInst().GetDeleteAfterInfo();
					m_error = info.m_status;
					
					//popコール
					if(m_error != GroupEventDefine.GroupEventBBSConst.GROUP_EVENT_BBS_ERROR_NONE)
					{
						m_resume = info.m_resume;
						
						m_step = BBS_Step.ePopup;
						PopUpManager.Instance.Create((int)PopUpManager.format.OK);
						PopUpManager.Instance.ChangeLabel(info.m_error_msg);
						PopUpManager.Instance.ChangeButtonType((int)PopUpManager.POP_TYPE.POP_TYPE_NORMAL);
					}
					else
					{
						m_resume = string.Empty;
						
						m_step = BBS_Step.ePopup;
						PopUpManager.Instance.Create((int)PopUpManager.format.OK);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_GROUPEVENT_BBS_DELETE_SUCCEEDED));
						PopUpManager.Instance.ChangeButtonType((int)PopUpManager.POP_TYPE.POP_TYPE_NORMAL);
					}
				}
				break;
			case BBS_Step.ePopup:
				//OKを押した
				if(PopUpManager.Instance.IsPopUpData() >= 0)
				{
					if(m_error != GroupEventDefine.GroupEventBBSConst.GROUP_EVENT_BBS_ERROR_NONE)
					{
						// Empty, null and GroupEventBBSMain return the board to idle, and
						// GroupEventBBSNow reloads it. GroupEventBBS reloads from page 1, and any
						// other value is loaded as a scene name through Application.LoadLevel.
						if(m_resume == string.Empty || m_resume == null)
						{
							m_manager.m_step = GroupEventBBSManager.BBS_Step.eMain;							
						}
						else if(m_resume == "GroupEventBBSMain")
						{
							m_manager.m_step = GroupEventBBSManager.BBS_Step.eMain;							
						}
						else if(m_resume == "GroupEventBBSNow")
						{
							m_manager.m_step = GroupEventBBSManager.BBS_Step.eLoad;							
						}
						else if(m_resume == "GroupEventBBS")
						{
							m_manager.m_step = GroupEventBBSManager.BBS_Step.eLoad;							
							m_manager.m_page = 1;
						}
						else
						{
							Application.LoadLevel(m_resume);
						}
					}
					else
					{
						// On success the board is released, and after a delete the manager also
						// removes the comment.
						m_manager.m_step = GroupEventBBSManager.BBS_Step.eMain;
						
						//削除ボタンが押されていたらコメント削除
						if(m_deleteSelectFlag)
						{						
							m_manager.DestroyCommentAfter();
						}
					}
				
					// Resetting here also clears the delete flag on failure, so a failed delete
					// never removes the row.
					m_resume = string.Empty;
					m_step = BBS_Step.eMain;
					
					if(m_deleteSelectFlag)
					{
						m_deleteSelectFlag = false;
					}
				}
				break;
			case BBS_Step.eMyPageInfoWait:
				//マイページ情報を取得したらコメントも見に行く
				if(Friend_NW_Manager.GetInst().IsAccessEnd())
				{
					// The profile comment request starts as soon as the friend profile request
					// ends, and the profile data is read in the same frame.
					MyPage_NW_Manager.GetInst().GetProfileCommentAPI(m_info.m_aol_id);

					m_mypage_info = Friend_NW_Manager.GetInst().GetProfileData();
					m_step = BBS_Step.eProfileCommentWait;
				}
				break;
			case BBS_Step.eProfileCommentWait:
				//プロフィールコメントを取得したら
				if(MyPage_NW_Manager.GetInst().IsAccessEnd())
				{
					// Both results go to the manager, which takes over in its eProfile step while
					// the item returns to idle.
					m_profile_comment = MyPage_NW_Manager.GetInst().GetProfileComment();
					m_manager.CreateProfile(m_mypage_info, m_profile_comment, m_info.m_aol_id);
					m_manager.m_step = GroupEventBBSManager.BBS_Step.eProfile;
					m_step = BBS_Step.eMain;
				}
				break;
			case BBS_Step.eProfile:
				//閉じたら
				if(m_manager.m_step == GroupEventBBSManager.BBS_Step.eMain)
				{
					m_step = BBS_Step.eMain;
				}
				break;
			case BBS_Step.eDelete:
				
				//OKが押されたら
				if(PopUpManager.Instance.IsPopUpData() == (int)PopUpManager.POP_TYPE.POP_TYPE_OK)
				{
					m_step = BBS_Step.eDeleteWait;
					m_deleteSelectFlag = true;
					GroupEventBBS_NW_Manager.GetInst().DeleteComment(m_info.m_hash, m_manager.m_BBSType);
				}
				else if(PopUpManager.Instance.IsPopUpData() == (int)PopUpManager.POP_TYPE.POP_TYPE_NOT)
				{
					m_step = BBS_Step.eMain;
					m_manager.m_step = GroupEventBBSManager.BBS_Step.eMain;
				}
				break;
			case BBS_Step.eReport:
				
				//OKが押されたら
				if(PopUpManager.Instance.IsPopUpData() == (int)PopUpManager.POP_TYPE.POP_TYPE_OK)
				{
					// The report flow does not set the delete flag, so a report never removes the
					// row.
					m_step = BBS_Step.eReportWait;
					GroupEventBBS_NW_Manager.GetInst().BBSReport(m_info.m_hash, m_manager.m_BBSType);
				}
				else if(PopUpManager.Instance.IsPopUpData() == (int)PopUpManager.POP_TYPE.POP_TYPE_NOT)
				{
					m_step = BBS_Step.eMain;
					m_manager.m_step = GroupEventBBSManager.BBS_Step.eMain;
				}
				break;
		}
	}

	public void SetData(GroupEventBBSData t_info, GroupEventBBSManager t_manager, int t_Stime)
	{
		m_info = t_info;
		m_Server_time = t_Stime;
		m_manager = t_manager;

		// Rows whose m_valid is not 1 keep their labels unchanged and get no avatar.
		if(m_info.m_valid == 1)
		{
			// Avatar id 0 is replaced with 1 on the stored data object before the icon is looked
			// up.
			if(m_info.m_avatarId == 0)
			{
				m_info.m_avatarId = 1;
			}

			// The icon is loaded through an AttachAssetBundleTexture component added to this
			// object.
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_MyIcon, DataBase.GetProfileIcon(m_info.m_avatarId), true);
			m_comment_text.text = m_info.m_comment;
			m_name_text.text = m_info.m_name;
			m_rank_text.text = "RANK " + m_info.m_rank.ToString();
			CommentTimeSet();
		}
	}

	public void CreateProfile()
	{
		// This is ignored unless both the item and the manager are idle. When it is accepted, the
		// manager moves to eCreateProfile and the item polls the friend profile request.
		if(m_step != BBS_Step.eMain || m_manager.m_step != GroupEventBBSManager.BBS_Step.eMain)
		{
			return;
		}

		Friend_NW_Manager.GetInst().RequestFriendProfile(m_info.m_aol_id);
		m_manager.m_step = GroupEventBBSManager.BBS_Step.eCreateProfile;
		m_step = BBS_Step.eMyPageInfoWait;
	}

	public void PushTuhou()
	{
		if(m_step != BBS_Step.eMain ||  m_manager.m_step != GroupEventBBSManager.BBS_Step.eMain)
		{
			return;
		}

		// The manager goes to eWait before the popup opens, so other items reject input while this
		// confirmation is up.
		m_manager.m_step = GroupEventBBSManager.BBS_Step.eWait;
		m_step = BBS_Step.eReport;
		PopUpManager.Instance.Create((int)PopUpManager.format.OK);
		PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_GROUPEVENT_BBS_REPORT));
	}

	public void PushDelete()
	{
		if(m_step != BBS_Step.eMain ||  m_manager.m_step != GroupEventBBSManager.BBS_Step.eMain)
		{
			return;
		}

		// This uses the same gate and lock as PushTuhou; only the step and the popup text differ.
		m_manager.m_step = GroupEventBBSManager.BBS_Step.eWait;
		m_step = BBS_Step.eDelete;
		PopUpManager.Instance.Create((int)PopUpManager.format.OK);
		PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_GROUPEVENT_BBS_DELETE));
	}

	//生成日時設定
	public void CommentTimeSet()
	{
		string create_t = string.Empty;

		// Age is server time minus comment time, in seconds, and the first band that holds wins:
		// up to 60 shows seconds, up to 3600 minutes, up to 86400 hours, and up to 7 days days,
		// each truncated. For example 61 gives 1 minute, 3600 gives 60 minutes, 7200 gives 2 hours
		// and 277200 gives 3 days.
		if((m_Server_time - m_info.m_comment_time) / 60.0f <= 1)
		{
			// A comment time ahead of the server clock gives a negative age, which falls in this
			// band and is shown as 0.
			create_t = ((m_Server_time - m_info.m_comment_time) < 0 ? 0 : (m_Server_time - m_info.m_comment_time)) + SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_ATTACHMENT_CREATE_TIME_SECOND);
		}
		else if((m_Server_time - m_info.m_comment_time) / 60.0f / 60.0f <= 1)
		{
			create_t = ((int)((m_Server_time - m_info.m_comment_time) / 60.0f)) + SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_ATTACHMENT_CREATE_TIME_MINITE);
		}
		else if((m_Server_time - m_info.m_comment_time) / 60.0f / 60.0f / 24.0f <= 1)
		{
			create_t = ((int)((m_Server_time - m_info.m_comment_time) / 60.0f / 60.0f)) + SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_ATTACHMENT_CREATE_TIME_HOUR);
		}
		else if((m_Server_time - m_info.m_comment_time) / 60.0f / 60.0f / 24.0f <= 7)
		{
			create_t = ((int)((m_Server_time - m_info.m_comment_time) / 60.0f / 60.0f / 24.0f)) + SystemGlobalText.Instance.GetText((int)SystemGlobalText.SCENE_INDEX.SCENE_INDEX_NONE, (int)SystemGlobalText.TEXT_INDEX.TEXT_INDEX_ATTACHMENT_CREATE_TIME_DAY);
		}
		else
		{
			// Past 7 days, the comment time is read as Unix seconds, converted to device local
			// time and shown as yyyy.MM.dd HH:mm.
			System.DateTime dTime = new System.DateTime();
			dTime = m_unix_time.AddSeconds(m_info.m_comment_time).ToLocalTime();
			create_t = dTime.ToString("yyyy") + "." +dTime.ToString("MM") + "." + dTime.ToString("dd") + " " + dTime.ToString("HH") + ":" + dTime.ToString("mm") + "" ;
		}
		
		m_create_time.text = create_t;
	}
}
