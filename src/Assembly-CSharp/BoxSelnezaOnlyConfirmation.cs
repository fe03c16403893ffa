/*
 * Shows a single-member confirmation view: a body image, the member name, a list of variations
 * whose status is 1, and a preview window with a 3D model. Init fills m_memberList by seq, shows
 * the first member, builds the list and wires the close button. NextMember and BackMember cycle
 * through members, refreshing the photo, each item's face icon and count, and the stage sprite.
 * Tapping an item opens the preview and starts ModelCreate, which waits for the open animation and
 * the model load, then loops a motion until OnClosePreview stops it and moves the model off
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxSelnezaOnlyConfirmation : MonoBehaviour
{
	private const float MODEL_POS_Z = 100.0f;

	//モデルサイズ関連
	private const float	ROOT_BASE_RATIO			= 320.0f;			//レイアウト調整時の親の大きさ
	private const float	MODEL_BASE_SCALE		= 3.125f;			//ベースモデルサイズ
	private const float	MODEL_SCALE_RATIO		= 0.9f;				//小さくするとき0.9を掛ける
	/// <summary>
	/// Works out to 320 × 3.125 × 0.9 = 900.
	/// </summary>
	private const float	MODEL_SCALE				= ROOT_BASE_RATIO * MODEL_BASE_SCALE * MODEL_SCALE_RATIO;

	//窓基準の相対ポジション
	private const float	MODEL_FROM_WINDOW_RELATIVE_POS_X	= 0.0f;		//X
	/// <summary>
	/// The model is placed 120 units below the preview window's position, with no horizontal
	/// offset.
	/// </summary>
	private const float	MODEL_FROM_WINDOW_RELATIVE_POS_Y	= -120.0f;	//Y

	public GameObject	m_choicedMemberBody;
	public UISprite	m_choicedMemberStage;

	public GameObject	m_variationPref;		//プレファブ
	public GameObject	m_variationPanel;		//ドラッグ
	public UIGrid		m_variationGrid;		//グリッド
	public int[] m_memberList;

	public UILabel		m_memberName;

	private int			m_memberNum;

	private BoxSelnezaVariation_ListItem[] m_variationItems;

	public GameObject[] m_arrow;

	//プレビュー関連
	public GameObject  m_previewObj;
	public UILabel	  m_previewName;
	public AnimationController m_previewAnim;
	private BoxSelnezaVariation_ListItem m_previewItem;
	public UIButton     m_previewCloseBtn;
	public GameObject m_modelObject;

	//非表示時のポジション
	private static readonly Vector3 MODEL_HIDE_POS = new Vector3( 10000000f, 0, MODEL_POS_Z );


	public void Init()
	{
		m_memberNum = 0;
		// The array length comes from the manager's member count.
		m_memberList = new int[BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaMemberNum()];
		foreach(var query in BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaMemberList())
		{
			if(query.seq <= 0)
			{
				continue;
			}
			// seq is 1-based, so seq 1 fills index 0. Entries with seq of 0 or less are skipped,
			// and slots that are never filled stay 0.
			m_memberList[query.seq -1] = query.member;
		}
		List<BoxSelnezaVariationData> variation = new List<BoxSelnezaVariationData>();

		foreach(BoxSelnezaVariationInfo v in BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaSelectVariationList())
		{
			foreach(BoxSelnezaVariationData data in v.variationList)
			{
				// Flattens all rarity groups and keeps only entries whose status is 1.
				if(data.status == 1)
				{
					variation.Add(data);
				}
			}
		}
		// Matches the sprite ChangeMember would build for index 0.
		m_choicedMemberStage.spriteName = "startup_position_01";
		CreateMemberPhot(m_memberList[0]);
		CreateVariationItem(variation.ToArray(),m_memberList[0]);

		// Replacing the list drops any handlers assigned earlier, leaving OnClosePreview as the
		// close button's only handler.
		m_previewCloseBtn.onClick = new List<EventDelegate>();
		EventDelegate.Add(m_previewCloseBtn.onClick,new EventDelegate.Callback(OnClosePreview));

		// With one member or none there is nothing to cycle through, so the arrows are hidden.
		if(m_memberList.Length <= 1)
		{
			foreach(GameObject work in m_arrow)
			{
				work.SetActive(false);
			}
		}
	}
	
	private void CreateMemberPhot(int member)
	{
		UnitParameter memberData = new UnitParameter();
		memberData.kind = BoxSelneza_NW_Manager.GetInst().GetInitVariation().variation;
		memberData.accessory = BoxSelneza_NW_Manager.GetInst().GetInitVariation().accessory;
		memberData.rarity = BoxSelneza_NW_Manager.GetInst().GetInitVariation().rarity;
		memberData.akbFlag = false;
		memberData.skeFlag = false;
		memberData.nmbFlag = false;
		memberData.hktFlag = false;
		switch( GameStateManager.g_selectedGroup )
		{
		case SELECTED_GROUP.SELECTED_GROUP_AKB:	memberData.akbFlag = true;	break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:	memberData.skeFlag = true;	break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:	memberData.nmbFlag = true;	break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:	memberData.hktFlag = true;	break;
		}

		memberData.id			= member;
		this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_choicedMemberBody.GetComponent<UITexture>(),DataBase.GetCharacterBody(memberData), true );

		// The name comes from text table 4, keyed by member id.
		m_memberName.text = SystemGlobalText.Instance.GetText(4, member);

	}

	private void CreateVariationItem(BoxSelnezaVariationData[] info, int member)
	{
		//コンポーネントの有無(アイテムリスト作成 1回だけ)
		if( m_variationItems != null ){
			// On a rebuild, every list item under the grid is destroyed before new ones are made.
			foreach( BoxSelnezaVariation_ListItem item in m_variationGrid.GetComponentsInChildren<BoxSelnezaVariation_ListItem>() ){
				Destroy(item.gameObject);
			}
			m_variationItems = null;
		}
		// Face assets are unloaded before the new items create their icons.
		AssetBundleCtrl.sInstance.UnloadCharaFace();
		//テーブル生成
		m_variationItems = new BoxSelnezaVariation_ListItem[ info.Length ];
		for( int iLoop = 0; iLoop < info.Length; ++iLoop ){
			GameObject	obj	= (GameObject)Instantiate( m_variationPref );
			//ドラッグ管理クラス設定
			obj.GetComponent<UIDragPanelContents>().draggablePanel	= m_variationPanel.GetComponent<UIDraggablePanel>();
			
			obj.transform.parent			= m_variationGrid.transform;
			obj.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
			// The sort number is zero-padded so that alphabetical name order follows sortNumber
			// order, which the sorted grid uses.
			obj.name = "item_" + string.Format("{0:000}", info[iLoop].sortNumber);
			obj.SetActive(true);
			BoxSelnezaVariation_ListItem item	= obj.GetComponent<BoxSelnezaVariation_ListItem>();
			item.Init( member , info[iLoop],this.gameObject);
			// Each item is initialised for the first member; ChangeMember later refreshes the icon
			// and count for other members.
			item.SetCount(member);
			//各表示データーを登録		
			m_variationItems[iLoop] = item;
		}
		// Waits one frame before resetting the panel, so the reset comes after the grid has
		// repositioned the new items.
		StartCoroutine(Reposition());
		m_variationGrid.sorted = true;
		m_variationGrid.repositionNow = true;
	}

	private System.Collections.IEnumerator Reposition()
	{
		yield return null;
		m_variationPanel.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	public void NextMember()
	{
		ChangeMember(1);
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
	}
	
	public void BackMember()
	{
		ChangeMember(-1);
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
	}
	
	private void ChangeMember(int ChangeNum = 0)
	{
		// Wraps in both directions. With 3 members, index 2 + 1 = 3 becomes 0, and 0 − 1 becomes
		// 2.
		m_memberNum += ChangeNum;
		
		while(m_memberNum >= m_memberList.Length)
		{
			m_memberNum -= m_memberList.Length;
		}
		while(m_memberNum < 0)
		{
			m_memberNum += m_memberList.Length;
		}
		
		CreateMemberPhot(m_memberList[m_memberNum]);

		foreach(BoxSelnezaVariation_ListItem item in m_variationItems)
		{
			item.CreateFaceIcon(m_memberList[m_memberNum]);
			item.SetCount(m_memberList[m_memberNum]);
		}

		// The sprite index is 1-based and two digits wide; for example, index 4 gives
		// "startup_position_05".
		m_choicedMemberStage.spriteName = "startup_position_" + (m_memberNum+1).ToString("d2");


	}

	//衣装リストの処理
	//短い押下
	private void PushVariationItem( GameObject obj ){
		// A short press behaves exactly like a long tap.
		LongTapVariationItem(obj);
	}

	//長い押下
	public void LongTapVariationItem(GameObject obj)
	{
		m_previewObj.SetActive(true);
		m_previewAnim.PlayInAnimation();
		// Stored so ModelCreate can read the variation and accessory.
		m_previewItem = obj.GetComponent<BoxSelnezaVariation_ListItem>();

		string previewName = SystemGlobalText.Instance.GetText(9, m_previewItem.m_variationData.variation);
		string accessoryName = SystemGlobalText.Instance.GetText(10, m_previewItem.m_variationData.accessory);
		// The accessory is appended in parentheses only when its text is neither null nor empty.
		if(!string.IsNullOrEmpty(accessoryName))
		{
			previewName += "(" + accessoryName + ")";
		}
		m_previewName.text = previewName;

		// Started by name so that StopCoroutine("ModelCreate") in OnClosePreview can stop it.
		StartCoroutine("ModelCreate", obj);
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_AC_003);
	}
	
	//モデルの生成
	public IEnumerator ModelCreate(GameObject obj)
	{
		yield return null;
		//モデルの設定
		m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_memberList[m_memberNum], m_previewItem.m_variationData.variation, m_previewItem.m_variationData.accessory, 1.0f );
		// The model is parked at the hide position while the window animates in.
		m_modelObject.GetComponent<HomeModelItem>().SetModelPos( MODEL_HIDE_POS );

		//アニメーション待ち
		while(!m_previewAnim.IsAnimationEnd())
		{
			yield return null;
		}
		
		//モデルの配置
		//ポジション
		Vector3 windowPos = m_previewObj.gameObject.transform.position;
		// Anchors the model to the preview window: x plus 0, y minus 120, at fixed depth 100.
		float posX = windowPos.x           + MODEL_FROM_WINDOW_RELATIVE_POS_X;
		float posY = m_previewObj.gameObject.transform.position.y+ MODEL_FROM_WINDOW_RELATIVE_POS_Y;
		Vector3 modelPos = new Vector3( posX , posY, MODEL_POS_Z );
		m_modelObject.GetComponent<HomeModelItem>().SetModelPos( modelPos );

		//サイズ
		m_modelObject.GetComponent<HomeModelItem>().SetModelSize( MODEL_SCALE );

		//ロードが終わるまで待つ
		while(m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading())
		{
			yield return null;
		}

		// Once loading finishes, the motion is started.
		ModelObjectManager.MODELANIMATIONTYPE         m_modelMotionType   = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
		m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
		// Loops forever, restarting the motion each time it stops; it ends only through
		// StopCoroutine.
		while (true)
		{
			yield return null;
			if(!m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying)
			{
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
			}
		}
	}


	//モデルの破棄
	public void OnClosePreview()
	{
		SoundManager.Instance.PlaySE(SoundManager.eSE_NO.SE_MENU_CANCEL);
		//破壊ではなく移動させるように変更
		m_modelObject.GetComponent<HomeModelItem>().SetModelPos( MODEL_HIDE_POS );
		// The model is moved off screen first, then its asset data is unloaded.
		AssetBundleCtrl.sInstance.UnloadModelData();
		StopCoroutine("ModelCreate");

		m_previewAnim.PlayOutAnimation();
		// The preview object is deactivated only after the out animation finishes.
		StartCoroutine(PreviewCloseAnimWait());
	}

	private IEnumerator PreviewCloseAnimWait()
	{
		// Skips one frame so IsAnimationEnd is checked only after PlayOutAnimation has had a frame
		// to start.
		yield return null;

		//アニメーション待ち
		while(!m_previewAnim.IsAnimationEnd())
		{
			yield return null;
		}
		m_previewObj.SetActive(false);
	}
}
