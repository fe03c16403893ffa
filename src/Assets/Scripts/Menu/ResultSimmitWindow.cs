/*
 * Shows the friendship results for the five unit members after a live. CreatePopUp reads the unit,
 * live and friendship data from GameStateManager, fills each member's icon, name, points, bonus
 * breakdown and friendship count, then starts the open animation. Update waits on that animation,
 * then stays in the window step. A point button sets the member's url and opens a web view, and
 * the window waits until the web view is inactive again. PressDecide plays the out-animation, and
 * the owner polls IsEnd.
 */
using UnityEngine;

public class ResultSimmitWindow : MonoBehaviour
{
	//処理の流れ
	private enum ESTEP
	{
		e_NONE = 0,

		e_OPEN_ANIMATION,			// オープンアニメーション
		e_SINMIT_WINDOW,			// 親密WINDOW
		e_ANNOUNCE_INIT,			// ウェブビューを開く
		e_ANNOUNCE_WAIT,			// ウェブビューが閉じるのを待つ
		e_END_ANIMATION,			// エンドアニメーション
		e_END,						// 終了指示待ち
	};

	/// <summary>
	/// Used for both the open and the close animation, so e_OPEN_ANIMATION and e_END_ANIMATION poll
	/// the same controller.
	/// </summary>
	public 	AnimationController		m_windowAnimControl;				//親密アニメーション
	public	GameObject[]			m_charaFaceObjects;					//シンミットメンバーのアイコン
	public	UILabel[]				m_nameLabels;						//名前欄
	public	UILabel[]				m_pointLabels;						//親密ポイント欄
	public	UILabel[]				m_bonusLabels;						//親密ボーナス欄
	public	UILabel[]				m_sinmitCount;						//親密度のロック状況
	public Transform[]				m_sinmitPosTrns;
	public Transform[]				m_btnPosTrns;
	public Transform[]				m_btnTrns;
	
	public GameObject				m_announce;			// ウェブビューオブジェクト
	/// <summary>
	/// Set by a point button just before the web view step reads it.
	/// </summary>
	private string					m_url;				// お知らせのURL

	private ESTEP					m_step;

	void Start()
	{

	}

	void Update()
	{
		switch(m_step)
		{
			case ESTEP.e_OPEN_ANIMATION:			// オープンアニメーション
			{
				if (m_windowAnimControl.IsAnimationEnd())
				{
					m_step = ESTEP.e_SINMIT_WINDOW;
				}
			}
			break;
		
			case ESTEP.e_SINMIT_WINDOW:				// 親密WINDOW
			{
				
			}
			break;

			case ESTEP.e_ANNOUNCE_INIT:			// ウェブビューを開く
			{
				// A web view that is already active is left as it is, and the window returns to
				// its main step.
				if (!m_announce.activeSelf)
				{
					m_announce.SetActive(true);
					m_announce.GetComponent<Webview>().SetBgElement((int)UIButtonWebView.EWebView.COMMON_WINDOW);
					m_announce.GetComponent<Webview>().m_Url = m_url;
					m_step = ESTEP.e_ANNOUNCE_WAIT;
				}
				else
				{
					m_step = ESTEP.e_SINMIT_WINDOW;		// 既に開いてる場合はそもそも開かなくて良い( ´Д`)…
				}
			}
			break;

			case ESTEP.e_ANNOUNCE_WAIT:			// ウェブビューが閉じるのを待つ
			{
				// The web view is treated as closed once its object is deactivated.
				if (!m_announce.activeSelf)
				{
					m_step = ESTEP.e_SINMIT_WINDOW;
				}
			}
			break;

			case ESTEP.e_END_ANIMATION:			// エンドアニメーション
			{
				// After the close animation IsEnd returns true; there is no case for e_END, so the
				// step stays there.
				if (m_windowAnimControl.IsAnimationEnd())
				{
					m_step = ESTEP.e_END;
				}
			}
			break;
		}
	}


	public void CreatePopUp()
	{
		// キャラ画像設定
		this.gameObject.SetActive(true);
		m_windowAnimControl.PlayInAnimation();


		// The count of five is fixed. The member icons, labels and friendship point entries must
		// each hold at least five items, in the same order as the unit.
		for(int i = 0; i < 5; i++)
		{
			// キャラ画像
			m_charaFaceObjects[i].GetComponent<CharacterFaceSelectIcon>().SetParam(this.gameObject, GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,i]);

			// 親密名前
			m_nameLabels[i].text = SystemGlobalText.Instance.GetText((int)SystemGlobalText.EType.MEMBER, GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,i].id);

			// 親密ポイントの基本部分
			m_pointLabels[i].text = "+" + GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].total.ToString();

			// 親密ボーナス部分
			m_bonusLabels[i].text = string.Empty;

			//ボーナス合計
			string total_name = GameStateManager.g_friendshipPointData.total_name;
			// Each bonus line is added only when its name is non-empty, as "name：value" plus a
			// newline. With every name empty the label stays empty.
			if(string.Empty != total_name)
			{
				int intBonus = GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].total;
				m_bonusLabels[i].text += total_name +  "：" + intBonus.ToString() + "\n";
			}

			//基本ボーナス
			string basic_name = GameStateManager.g_friendshipPointData.basic_name;
			if(string.Empty != basic_name)
			{
				int intBonus = GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].basic;
				m_bonusLabels[i].text += basic_name +  "：" + intBonus.ToString() + "\n";
			}

			//センターボーナス
			string center_name = GameStateManager.g_friendshipPointData.center_name;
			if(string.Empty != center_name)
			{
				int intBonus = GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].center;
				m_bonusLabels[i].text += center_name +  "：" + intBonus.ToString() + "\n";
			}

			//フルコンボボーナス
			string full_name = GameStateManager.g_friendshipPointData.full_name;
			if(string.Empty != full_name)
			{
				int intBonus = GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].full;
				m_bonusLabels[i].text += full_name +  "：" + intBonus.ToString() + "\n";
			}


			//楽曲限定
			string variation_name = GameStateManager.g_friendshipPointData.variation_name;
			if(string.Empty != variation_name)
			{
				int intBonus = GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].variation;
				m_bonusLabels[i].text += variation_name +  "：" + intBonus.ToString() + "\n";
			}

			// Without any bonus lines, the count badge and the button move to the alternate
			// positions given for this member.
			if(string.IsNullOrEmpty(m_bonusLabels[i].text))
			{
				m_sinmitCount[i].transform.parent.transform.localPosition = m_sinmitPosTrns[i].localPosition;
				m_btnTrns[i].localPosition = m_btnPosTrns[i].localPosition;
			}

			//親密度
			int sinmitCount = GameStateManager.g_friendshipPointData.memberFriendshipPointList[i].after;
			// The count is drawn white with the 00 badge. Once it reaches the member's maximum,
			// for example 50/50, it switches to red text with the 01 badge.
			int sinmitMax = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,i].friendshipMax;
			
			m_sinmitCount[i].text = sinmitCount + "/" + sinmitMax;
			m_sinmitCount[i].transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon2_00";
			m_sinmitCount[i].text = string.Format("{0}{1}", "[FFFFFF]", sinmitCount + "/" + sinmitMax);
			m_sinmitCount[i].effectColor = new Color(1f, 1f, 1f);
			if(sinmitCount >= sinmitMax)
			{
				m_sinmitCount[i].transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon2_01";
				m_sinmitCount[i].text = string.Format("{0}{1}", "[FF1E00]", sinmitCount + "/" + sinmitMax);
				m_sinmitCount[i].effectColor = new Color(1f, 0.12f, 0f);
			}
		}

		// The steps begin only after every member is filled in, so the buttons stay inactive until
		// the open animation ends.
		m_step = ESTEP.e_OPEN_ANIMATION;
	}

	// 終わったか？
	public bool IsEnd()
	{
		if(m_step == ESTEP.e_END)
		{
			return true;
		}

		return false;
	}
	
	
	private void PointButton01()
	{
		// Button N shows the url of member N-1. It is only accepted while the window is idle.
		if (m_step == ESTEP.e_SINMIT_WINDOW)
		{
			m_url = GameStateManager.g_friendshipPointData.memberFriendshipPointList[0].url;
			m_step = ESTEP.e_ANNOUNCE_INIT;
		}
	}
	
	
	private void PointButton02()
	{
		if (m_step == ESTEP.e_SINMIT_WINDOW)
		{
			m_url = GameStateManager.g_friendshipPointData.memberFriendshipPointList[1].url;
			m_step = ESTEP.e_ANNOUNCE_INIT;
		}
	}
	
	
	private void PointButton03()
	{
		if (m_step == ESTEP.e_SINMIT_WINDOW)
		{
			m_url = GameStateManager.g_friendshipPointData.memberFriendshipPointList[2].url;
			m_step = ESTEP.e_ANNOUNCE_INIT;
		}
	}
	
	
	private void PointButton04()
	{
		if (m_step == ESTEP.e_SINMIT_WINDOW)
		{
			m_url = GameStateManager.g_friendshipPointData.memberFriendshipPointList[3].url;
			m_step = ESTEP.e_ANNOUNCE_INIT;
		}
	}
	
	
	private void PointButton05()
	{
		if (m_step == ESTEP.e_SINMIT_WINDOW)
		{
			m_url = GameStateManager.g_friendshipPointData.memberFriendshipPointList[4].url;
			m_step = ESTEP.e_ANNOUNCE_INIT;
		}
	}
	
	
	// 決定ボタンを押したとき
	private void PressDecide()
	{
		// Closing is ignored while the web view is open or an animation is playing.
		if(m_step == ESTEP.e_SINMIT_WINDOW)
		{
			m_windowAnimControl.PlayOutAnimation();
			m_step = ESTEP.e_END_ANIMATION;
		}
	}
}
