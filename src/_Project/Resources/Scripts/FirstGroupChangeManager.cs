/*
 * Runs the first-time group selection screen as a small state machine that an outside caller polls
 * through FirstGroupChangeUpdate. On the first poll it starts LoadPhoto as a UniRx observable and
 * moves to eLoading. When the coroutine finishes, the step becomes eWaitSelect. A press handler
 * then stores the chosen group in GameStateManager.g_selectedGroup, opens a confirmation popup and
 * moves to eConfirmPopUp, where each poll reads PopUpManager's m_returnData to go back to waiting
 * or report that the choice is confirmed. Separate methods switch on and play the top and bottom
 * wipe animations of one group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class FirstGroupChangeManager : MonoBehaviour
{
	public enum eFirstGroupChangeStep
	{
		eLoad,
		eLoading,
		eInit,
		eWaitSelect,
		eConfirmPopUp
	};

	/// <summary>
	/// Values are indexes into each group's wipe array, with the top wipe at 0 and the bottom wipe
	/// at 1; eWipeNum equals the pair size, 2.
	/// </summary>
	private enum eWipeAnim
	{
		eTopWipe = 0,
		eBottomWipe = 1,

		eWipeNum
	};

	/// <summary>
	/// Mirrors the 0 and 1 that FirstGroupChangeUpdate compares m_returnData against, although that
	/// method compares plain literals.
	/// </summary>
	private enum ePoPUpSelectResult
	{
		eNo = 0,
		eYes = 1
	};

	public GameObject[] m_TitleObj;
	public GameObject	m_TitleCenterObj;
	public GameObject	m_GroupSelectOBj;
	public GameObject	m_switchWipeObj;
	/// <summary>
	/// Each of the four wipe arrays is read at index 0 and 1 only, so each needs at least two
	/// entries, ordered top then bottom.
	/// </summary>
	public GameObject[] m_akbWipeAnimObjects;
	public GameObject[] m_skeWipeAnimObjects;
	public GameObject[] m_nmbWipeAnimObjects;
	public GameObject[] m_hktWipeAnimObjects;
	/// <summary>
	/// Indexed through eCurrentSelectType, so it needs four entries in AKB, SKE, NMB, HKT order.
	/// </summary>
	public GameObject[] m_CurrentSelect;
	private enum eCurrentSelectType
	{
		eAKB = 0,
		eSKE = 1,
		eNMB = 2,
		eHKT = 3
	}
	public GameObject m_title_bg_1;
	/// <summary>
	/// Starts at eLoad, so the first FirstGroupChangeUpdate call starts loading the photos.
	/// </summary>
	public eFirstGroupChangeStep m_step = eFirstGroupChangeStep.eLoad;

	// Use this for initialization
	void Start ()
	{
	
	}

	private IEnumerator LoadPhoto()
	{
		// One slot per group panel, filled in the order AKB, SKE, NMB, HKT, which the four loads
		// below rely on.
		UITexture[] photoTexture = new UITexture[4];

		List<GameObject> childPalorent = m_GroupSelectOBj.GetAllCommponent<UIButton>();
		foreach (var button in childPalorent)
		{
			// Stays 0 unless a later name matches, so "AKB_panel" and any unmatched button name
			// both land in slot 0.
			int groupIndex = 0;

			if ( button.name == "AKB_panel" )
			{
			}
			else if ( button.name == "SKE_panel" )
			{
				groupIndex = 1;
			}
			else if ( button.name == "NMB_panel" )
			{
				groupIndex = 2;
			}
			else if ( button.name == "HKT_panel" )
			{
				groupIndex = 3;
			}

			UITexture photo = button.GetAllCommponent<UITexture>().Find(x => x.name == "texture_phot").GetComponent<UITexture>();
			// A slot is written only when a photo is found; otherwise it stays null.
			if ( photo != null )
			{
				photoTexture[groupIndex] = photo;
			}
		}

		// The callbacks capture isLoad, and each wait loop yields one frame at a time until its
		// callback clears the flag. The four bundles therefore load one after another, and only
		// the first returned object of each is used as the texture.
		bool isLoad = true;
		AssetBundleCtrlHelper.Instance.Start(DataBase.GetPRIDELORPhoto(), (objs) => {
			photoTexture[0].mainTexture = (Texture2D)objs[0];
			isLoad = false;
		});
		while(isLoad)
		{
			yield return null;
		}

		isLoad = true;
		AssetBundleCtrlHelper.Instance.Start(DataBase.GetALBETORPhoto(), (objs) => {
			photoTexture[1].mainTexture = (Texture2D)objs[0];
			isLoad = false;
		});
		while(isLoad)
		{
			yield return null;
		}

		isLoad = true;
		AssetBundleCtrlHelper.Instance.Start(DataBase.GetTELREVIOPhoto(), (objs) => {
			photoTexture[2].mainTexture = (Texture2D)objs[0];
			isLoad = false;
		});
		while(isLoad)
		{
			yield return null;
		}

		isLoad = true;
		AssetBundleCtrlHelper.Instance.Start(DataBase.GetTELNORAPhoto(), (objs) => {
			photoTexture[3].mainTexture = (Texture2D)objs[0];
			isLoad = false;
		});
		while(isLoad)
		{
			yield return null;
		}

		// Runs only after all four photos are set, so the selection panel never shows with missing
		// pictures.
		for(int i = 0; i < m_TitleObj.Length; i++)
		{
			m_TitleObj[i].SetActive(false);
		}

		GameObject acid = m_TitleCenterObj.transform.FindChild("logo").gameObject;
		acid.SetActive(false);

		GameObject wipe = m_title_bg_1;
		wipe.SetActive(false);

		m_GroupSelectOBj.SetActive(true);
		// Starts the tutorial after the panel is active, as the coroutine's last step, just before
		// the observable completes and the step becomes eWaitSelect.
		TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.GROUP_SELECT, null);
	}

	/// <summary>
	/// Returns true only in eConfirmPopUp with m_returnData equal to 1. The step is left as it is
	/// there, so every later poll also returns true while m_returnData stays 1.
	/// </summary>
	public bool FirstGroupChangeUpdate()
	{
		switch(m_step)
		{
		case eFirstGroupChangeStep.eLoad:
			{
				// UniRx's FromCoroutine emits once, when LoadPhoto ends, and that emission is what
				// moves the step to eWaitSelect.
				var wait = Observable.FromCoroutine(LoadPhoto)
				.Subscribe(_ => {
					m_step = eFirstGroupChangeStep.eWaitSelect;
				});
				// Set at once so the next poll, which can come before loading ends, cannot start a
				// second LoadPhoto.
				m_step = eFirstGroupChangeStep.eLoading;
			}
			break;
		case eFirstGroupChangeStep.eLoading:
			break;
		case eFirstGroupChangeStep.eWaitSelect:
			break;
		case eFirstGroupChangeStep.eConfirmPopUp:
		{
			// Any value other than 0 or 1 changes nothing, so polling keeps waiting while the
			// popup is open.
			if(PopUpManager.Instance.m_returnData == 0)//「いいえ」を押した
			{
				m_step = eFirstGroupChangeStep.eWaitSelect;
			}
			else if(PopUpManager.Instance.m_returnData == 1)//「はい」を押した
			{
				return true;
			}
			
			break;
		}
		}
		return false;
	}

	public void OnPressAKB()
	{
		SoundManager.Instance.PlaySE (SoundDefine.SE_CHOICE);
		// The sound plays on every press, but the choice is taken only in eWaitSelect. Presses
		// during loading or while the popup is open just play the sound.
		if (m_step == eFirstGroupChangeStep.eWaitSelect)
		{
			GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_AKB;
			SetPopupWindow();
			m_step = eFirstGroupChangeStep.eConfirmPopUp;
		}
	}

	public void OnPressSKE()
	{
		SoundManager.Instance.PlaySE (SoundDefine.SE_CHOICE);
		if(m_step == eFirstGroupChangeStep.eWaitSelect)
		{
			GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_SKE;
			SetPopupWindow();
			m_step = eFirstGroupChangeStep.eConfirmPopUp;
		}
	}

	public void OnPressNMB()
	{
		SoundManager.Instance.PlaySE (SoundDefine.SE_CHOICE);
		if(m_step == eFirstGroupChangeStep.eWaitSelect)
		{
			GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_NMB;
			SetPopupWindow();
			m_step = eFirstGroupChangeStep.eConfirmPopUp;
		}
	}

	public void OnPressHKT()
	{
		SoundManager.Instance.PlaySE (SoundDefine.SE_CHOICE);
		if(m_step == eFirstGroupChangeStep.eWaitSelect)
		{
			GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_HKT;
			SetPopupWindow();
			m_step = eFirstGroupChangeStep.eConfirmPopUp;
		}
	}

	private void SetPopupWindow()
	{
		// A popup is created only when none is open. The callers still move to eConfirmPopUp
		// either way.
		if(PopUpManager.Instance.m_openPopUpNum <= 0)
		{
			//ポップアップを作る
			PopUpManager.Instance.Create((int)POPUP_OBJECT.OBJ_TEXT_BTN);

			// Indexed by the int value of g_selectedGroup, with index 0 left blank. For example, a
			// group value of 1 gives "AKB" and 4 gives "HKT", so this order has to follow
			// SELECTED_GROUP's values.
			string[] groupNameTable = new string[]
			{
				"", "AKB", "SKE", "NMB", "HKT"
			};

			string text = SystemGlobalText.Instance.GetText(SYSTEM_TEXT_TYPE.OTHER, 378);
			// The system text is used as a format string, and the group name fills its {0} slot.
			text = string.Format(text, groupNameTable[(int)GameStateManager.g_selectedGroup]);
			PopUpManager.Instance.ChangeLabel(text);
			
			//ボタンタイプ
			PopUpManager.Instance.ChangeButtonType((int)POPUP_BUTTONTYPE.KETTEI);
		}
	}

	/// <summary>
	/// Turns on the wipe container and shows only the chosen group's pair through SetGroupWipe. It
	/// then updates both sprites once and plays their in-animations, and last shows
	/// m_TitleCenterObj. A group outside the four cases plays nothing, but the container and the
	/// center object are still turned on.
	/// </summary>
	public void InWipeAnim(SELECTED_GROUP group)
	{
		//アニメーションさせるところをONにする
		m_switchWipeObj.SetActive (true);

		//今回選択したやつだけワイプさせる
		switch (group)
		{
		case SELECTED_GROUP.SELECTED_GROUP_AKB:

			// Must come before the sprite updates and animations, because it is what activates
			// this group's wipe objects and hides the other groups.
			SetGroupWipe(true, false, false, false);

			//１フレームでUpdateする
			m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();

			m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;

		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			
			SetGroupWipe(false, true, false, false);


			//１フレームでUpdateする
			m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
			
			m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;

		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			
			SetGroupWipe(false, false, true, false);


			//１フレームでUpdateする
			m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
			
			m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;

		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			
			SetGroupWipe(false, false, false, true);

			//１フレームでUpdateする
			m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
			
			m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();

			break;
		}

		//ロゴを表示する
		m_TitleCenterObj.SetActive (true);
	}

	//トグル後のワイプアニメーション
	private void PlayWipeAnim(SELECTED_GROUP group)
	{
		// Same update-and-play steps as InWipeAnim, but it does not change any active state, so
		// the group's wipe objects must already be active.
		switch (group)
		{
		case SELECTED_GROUP.SELECTED_GROUP_AKB:

			//１フレームでUpdateする
			m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();

			m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;
			
		case SELECTED_GROUP.SELECTED_GROUP_SKE:

			//１フレームでUpdateする
			m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
			
			m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;
			
		case SELECTED_GROUP.SELECTED_GROUP_NMB:

			//１フレームでUpdateする
			m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
			
			m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;
			
		case SELECTED_GROUP.SELECTED_GROUP_HKT:

			//１フレームでUpdateする
			m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
			m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
			
			m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
			m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
			
			break;
		}
	}

	//ワイプアニメーションするやつの表示出来る出来ないを決める
	private void SetGroupWipe(bool akb, bool ske, bool nmb, bool hkt)
	{
		// Each array is only checked for null. Indexes 0 and 1 are used directly, so a non-null
		// array with fewer than two entries throws.
		if(m_akbWipeAnimObjects != null)
		{
			//アクティブの切り替え
			m_akbWipeAnimObjects[0].SetActive(akb);
			m_akbWipeAnimObjects[1].SetActive(akb);
		}
		
		if(m_skeWipeAnimObjects != null)
		{
			//アクティブの切り替え
			m_skeWipeAnimObjects[0].SetActive(ske);
			m_skeWipeAnimObjects[1].SetActive(ske);
		}

		if(m_nmbWipeAnimObjects != null)
		{
			//アクティブの切り替え
			m_nmbWipeAnimObjects[0].SetActive(nmb);
			m_nmbWipeAnimObjects[1].SetActive(nmb);
		}

		if(m_hktWipeAnimObjects != null)
		{
			//アクティブの切り替え
			m_hktWipeAnimObjects[0].SetActive(hkt);
			m_hktWipeAnimObjects[1].SetActive(hkt);
		}
	}

	/// <summary>
	/// Sets each group's marker on or off directly from its flag. Passing true for one group and
	/// false for the rest leaves a single marker shown.
	/// </summary>
	private void SetCurrentSelect(bool akb, bool ske, bool nmb, bool hkt)
	{
		//アクティブの切り替え
		m_CurrentSelect[(int)eCurrentSelectType.eAKB].SetActive(akb);
		m_CurrentSelect[(int)eCurrentSelectType.eSKE].SetActive(ske);
		m_CurrentSelect[(int)eCurrentSelectType.eNMB].SetActive(nmb);
		m_CurrentSelect[(int)eCurrentSelectType.eHKT].SetActive(hkt);
	}
}
