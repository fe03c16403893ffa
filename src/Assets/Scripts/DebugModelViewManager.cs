/*
 * Debug viewer that shows the members in memberNumberList on a fixed set of model slots, one page
 * at a time, with a numbered name label under each slot. Start clones one label per slot and works
 * out the page count. Update loads the first page once, reruns a per-slot body and accessory load
 * whenever bodyChange is set false, and shows or hides the page buttons. The page, decide and body
 * handlers change the shared page, body and accessory state, then reload through CharacterSet.
 * OnGUI adds toggled panels for editing member IDs, slot position and angles, and the playing
 * animation.
 */
using UnityEngine;

public class DebugModelViewManager : MonoBehaviour
{
	bool IsOpenMember = false;
	bool isOpenPos = false;
	bool isOpenAnim = false;
	public GameObject[] m_modelParentObjects;
	public GameObject	m_labelParentObject;
	GameObject[] m_labelObjects;
	public bool firstSet = false;

	int m_pageNum = 0;
	int m_pageMax = 0;

	public GameObject m_prevButton = null;
	public GameObject m_nextButton = null;

	public UILabel m_inputBodyId = null;
	public UILabel m_inputAcId = null;
	int m_bodyId = 0;
	int m_acId = 0;

	public UILabel m_bodyAcNameLabel = null;

	ModelObjectManager.MODELANIMATIONTYPE m_animNum = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;

	public int[] memberNumberList = new int[]{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39,41,42,43,44,45,46,47,48,49,50,51,52,53,54,55,56,57,58,59,60,61,62,63,64,65,66,67,68,69,70,71,72,73,74,75,76,77,86};
	public int[] variationList = new int[]{1,1,1,1 ,1 ,1 ,1 ,1};
	public int[] accessoryList = new int[]{1,1,1,1 ,1 ,1 ,1 ,1};

	public bool bodyChange = true;

	void OnGUI()
	{
        // Controls scale from a 960-pixel-wide baseline but never shrink below it. At 1920 wide
        // the rate is 2, buttons are 200 wide with a 20 margin, and the button column sits at x =
        // 1920 - 200 - 20 = 1700.
        float rate = ((float)Screen.width)/960f;
        if( rate < 1f ) rate = 1f;
		float _buttonWidth = (100f*rate);
		float _buttonMargin = (10f*rate);
		float _xPos = ((float)Screen.width) - _buttonWidth - _buttonMargin;

		if(GUI.Button( new Rect( _xPos,_buttonMargin+_buttonWidth ,_buttonWidth ,_buttonWidth/2), "member:" + IsOpenMember.ToString()))
		{
			IsOpenMember = !IsOpenMember;
		}

		if(IsOpenMember)
		{
			float addY = 0f;

			GUI.Label( new Rect(0,_buttonWidth + addY,_buttonWidth,_buttonWidth/2), " メンバーID");
			// Walks the current page's slice of the list: with 8 slots, page 1 covers indices 8 to
			// 15, and each index that exists gets one text field.
			for(int i = m_modelParentObjects.Length*m_pageNum; i < m_modelParentObjects.Length*(m_pageNum+1)  ; i++)
			{
				if(memberNumberList.Length > i)
				{
					string str = GUI.TextField( new Rect(_buttonWidth,_buttonWidth + addY,_buttonWidth,_buttonWidth/2), memberNumberList[i].ToString() );
					// The parsed value is written back every frame, so an empty or non-numeric
					// entry makes int.Parse throw and ends this OnGUI pass.
					memberNumberList[i] = int.Parse(str);
				}
				// Advances even past the list end, so each row stays level with its slot.
				addY += _buttonWidth/2f;
			}
		}
		


		if(GUI.Button( new Rect(_xPos,_buttonMargin+_buttonWidth*1.5f,_buttonWidth,_buttonWidth/2), "Pos:" + isOpenPos.ToString()))
		{
			isOpenPos = !isOpenPos;
		}
		if(isOpenPos)
		{
			// Position edits go to the shared parent of slot 0, while the angle fields are applied
			// to every slot.
			Transform pos =m_modelParentObjects[0].transform.parent;
			Vector3 vec = pos.localPosition;
			Vector3 angle = m_modelParentObjects[0].transform.localEulerAngles;

			string strPosX = GUI.TextField( new Rect(_buttonWidth*2f,_buttonWidth,_buttonWidth,_buttonWidth/2), vec.x.ToString());
			string strPosY = GUI.TextField( new Rect(_buttonWidth*2f,_buttonWidth*1.5f,_buttonWidth,_buttonWidth/2), vec.y.ToString());

			string strAngleX = GUI.TextField( new Rect(_buttonWidth*2f,_buttonWidth*2f,_buttonWidth,_buttonWidth/2), angle.x.ToString());
			string strAngleY = GUI.TextField( new Rect(_buttonWidth*2f,_buttonWidth*2.5f,_buttonWidth,_buttonWidth/2), angle.y.ToString());
			string strAngleZ = GUI.TextField( new Rect(_buttonWidth*2f,_buttonWidth*3f,_buttonWidth,_buttonWidth/2), angle.z.ToString());

			pos.localPosition = new Vector3(float.Parse(strPosX),float.Parse(strPosY),vec.z);


			foreach(GameObject _o in m_modelParentObjects)
			{
				_o.transform.localEulerAngles =  new Vector3(float.Parse(strAngleX),float.Parse(strAngleY),float.Parse(strAngleZ));
			}
		}

		if(GUI.Button( new Rect(_xPos,_buttonMargin+_buttonWidth*2f,_buttonWidth,_buttonWidth/2), "Anim:" + isOpenAnim.ToString()))
		{
			isOpenAnim = !isOpenAnim;
		}

		if(isOpenAnim )
		{
			if(GUI.Button( new Rect(_buttonWidth*3f,_buttonWidth,_buttonWidth/2,_buttonWidth/2), "+"))
			{
				// "+" stops at e_TUMAZUKU and "-" stops at e_HURAHURA, so the value stays within
				// that span.
				if(m_animNum != ModelObjectManager.MODELANIMATIONTYPE.e_TUMAZUKU)
					m_animNum = (ModelObjectManager.MODELANIMATIONTYPE)((int)m_animNum + 1);
			}
			if(GUI.Button( new Rect(_buttonWidth*3.5f,_buttonWidth,_buttonWidth/2,_buttonWidth/2), "-"))
			{
				if(m_animNum != ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA)
					m_animNum = (ModelObjectManager.MODELANIMATIONTYPE)((int)m_animNum - 1);
			}
			int _numCheck;
			if(GUI.Button( new Rect(_buttonWidth*3f,_buttonWidth*1.5f,_buttonWidth,_buttonWidth/2), m_animNum.ToString()))
			{
				// Enum.ToString returns plain digits only for a value with no named member, so the
				// animation is applied only when the current number names one.
				if(!int.TryParse(m_animNum.ToString(),out _numCheck))
				{
					foreach(GameObject _o in m_modelParentObjects)
					{
						_o.GetComponent<ModelObjectManager>().SetAnimation(m_animNum);
					}
				}
			}
		}


	}


	void Start()
	{
		m_labelObjects = new GameObject[m_modelParentObjects.Length];
		for(int i=0;i<m_modelParentObjects.Length;i++)
		{
			// Each clone takes the template's parent and scale and sits 20 units below its slot.
			m_labelObjects[i] = (GameObject)Instantiate(m_labelParentObject);
			m_labelObjects[i].transform.parent = m_labelParentObject.transform.parent;
			m_labelObjects[i].transform.localScale = m_labelParentObject.transform.localScale;
			m_labelObjects[i].transform.localPosition = m_modelParentObjects[i].transform.localPosition;
			m_labelObjects[i].transform.localPosition = new Vector3(m_labelObjects[i].transform.localPosition.x,m_labelObjects[i].transform.localPosition.y-20f,m_labelObjects[i].transform.localPosition.z);
		}
		m_labelParentObject.GetComponent<UILabel>().text = "";


		//パラメーターの初期設定
		m_pageNum = 0;
		// Integer division plus one: 77 members over 8 slots gives 9 + 1 = 10 pages, and an exact
		// multiple also gets one extra page.
		m_pageMax = (memberNumberList.Length / m_modelParentObjects.Length)+1;
		m_bodyId = 1;
		m_acId = 1;
		BodyAcNameChange();


	}
	
	void Update()
	{
		// Models load on the first Update rather than in Start; after that, firstSet blocks
		// further loads from here.
		if(!firstSet)
			CharacterSet();
		firstSet = true;

		// Setting bodyChange to false from outside triggers one per-slot body reload, after which
		// it is set back to true.
		if(!bodyChange)
		{
			CharacterBodyChangeSet();
			bodyChange = true;
		}


		//ボタンの処理
		m_nextButton.SetActive(true);
		m_prevButton.SetActive(true);
		// The page range is kept only here: Next is hidden on the last page and Prev on page 0,
		// and the page handlers do no bounds checks of their own.
		if((m_pageMax <= m_pageNum+1))
		{
			m_nextButton.SetActive(false);
		}
		if((m_pageNum <=0))
		{
			m_prevButton.SetActive(false);
		}
	}

	
	void NextButton()
	{
		m_pageNum++;
		CharacterSet();
	}
	void PrevButton()
	{
		m_pageNum--;
		CharacterSet();
	}

	void BackButton()
	{
		Application.LoadLevel("HomeMenu");
	}
	
	/// <summary>
	/// Returns to page 0 and reloads with the IDs typed into the two input labels; int.Parse throws
	/// on non-numeric text, which skips the reload.
	/// </summary>
	void PressDecide()
	{
		m_pageNum =0;
		m_bodyId = int.Parse(m_inputBodyId.text);
		m_acId = int.Parse(m_inputAcId.text);
		BodyAcNameChange();
		CharacterSet();
	}


	void CharacterSet()
	{
		for(int i=0;i<m_modelParentObjects.Length;i++)
		{
			// A slot is emptied when its list index is Length-1 or more. With 77 members, indices
			// 76 and up get no model: the slot's children are destroyed and its label is blanked.
			if( memberNumberList.Length-1 <= i+(m_modelParentObjects.Length*m_pageNum))
			{
				foreach(Transform child in m_modelParentObjects[i].transform)
				{
	                GameObject.Destroy(child.gameObject);
	            }
				m_labelObjects[i].GetComponent<UILabel>().text = "";
			}
			else
			{

				// A filled slot loads its member with the shared body and accessory IDs, and its
				// label shows the ID, a colon and the name from GetText group 4.
				m_modelParentObjects[i].GetComponent<ModelObjectManager>().SetModelNum(memberNumberList[i+(m_modelParentObjects.Length*m_pageNum)],m_bodyId,m_acId,1f);
				m_labelObjects[i].GetComponent<UILabel>().text = memberNumberList[i+(m_modelParentObjects.Length*m_pageNum)].ToString()+":";
				m_labelObjects[i].GetComponent<UILabel>().text += SystemGlobalText.Instance.GetText(4,memberNumberList[i+(m_modelParentObjects.Length*m_pageNum)]);
			}
		}
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

	void BodyAcNameChange()
	{
		m_bodyAcNameLabel.text = SystemGlobalText.Instance.GetText(9,m_bodyId);
		// The accessory name is appended only when the accessory ID is above 0.
		if(m_acId>0)
			m_bodyAcNameLabel.text += SystemGlobalText.Instance.GetText(10,m_acId);
	}

	//体だけ変化する用
	void CharacterBodyChangeSet()
	{
		for(int i=0;i<m_modelParentObjects.Length;i++)
		{
			if( memberNumberList.Length-1 <= i+(m_modelParentObjects.Length*m_pageNum))
			{
				foreach(Transform child in m_modelParentObjects[i].transform)
				{
	                GameObject.Destroy(child.gameObject);
	            }
				m_labelObjects[i].GetComponent<UILabel>().text = "";
			}
			else
			{
				int _bodyNum = m_bodyId;
				int _acNum = m_acId;

				// Body and accessory overrides are indexed by slot, not by list index, so slot 2
				// uses variationList[2] on every page. Slots beyond those arrays fall back to
				// m_bodyId and m_acId.
				if( variationList.Length > i)
				{
					_bodyNum = variationList[i];
				}
				if( accessoryList.Length > i)
				{
					_acNum = accessoryList[i];
				}
				m_modelParentObjects[i].GetComponent<ModelObjectManager>().SetModelNum(memberNumberList[i+(m_modelParentObjects.Length*m_pageNum)],_bodyNum,_acNum,1f);
				m_labelObjects[i].GetComponent<UILabel>().text = memberNumberList[i+(m_modelParentObjects.Length*m_pageNum)].ToString()+":";
				m_labelObjects[i].GetComponent<UILabel>().text += SystemGlobalText.Instance.GetText(4,memberNumberList[i+(m_modelParentObjects.Length*m_pageNum)]);



			}
		}
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

}
