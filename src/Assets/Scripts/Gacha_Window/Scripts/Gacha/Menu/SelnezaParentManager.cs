/*
 * Builds the gacha menu pages as children of m_parentObject and keeps the upper info panels in
 * step with the page the scroll view is centered on. SelnezaCreater picks a prefab and a setup
 * call by selnezaType, stacks each page 420 units below the previous one, and resets the scroll.
 * Start hooks OnDragFinished to UICenterOnChild. Each time centering ends, the upper right text
 * and upper left description are refreshed from GachaMenu_NW_Manager for the centered page's id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャメニューのダスページ生成マネージャー
/// </summary>
public class SelnezaParentManager : MonoBehaviour
{
	/// <summary>ガチャメニューのダス雛形</summary>
	public GameObject m_selnezaInsObject = null;
	/// <summary>ガチャメニューのダス（初心者用）雛形</summary>
	public GameObject m_beginnerSelnezaInsObject = null;
	/// <summary>ボックスダス雛形</summary>
	public GameObject m_BoxSelnezaInsObject = null;
	/// <summary>生成場所</summary>
	public GameObject m_parentObject = null;
	/// <summary>右上の情報</summary>
	public GameObject m_objUpperText = null;
	/// <summary>左上の情報</summary>
	public UILabel[] m_selnezaLeftInfo = null;

	/// <summary>
	/// 生成したダスページのリスト
	/// </summary>
	private List<GameObject> m_selnezaObjectList = new List<GameObject>();
	/// <summary>
	/// Returns the live list itself, so changes made by callers affect this manager.
	/// </summary>
	public List<GameObject> SelnezaObjectList
	{
		get
		{
			return m_selnezaObjectList;
		}
	}
	/// <summary>
	/// リセッター
	/// </summary>
	public GameObject m_ScrollReseter = null;
	
	// Use this for initialization
	void Start()
	{
		// Both panels start hidden. OnDragFinished shows each one only if the centered page has
		// text for it.
		SetActiveUpperObjects(false);
		m_parentObject.GetComponent<UICenterOnChild>().onFinished += OnDragFinished;
		// Called once directly so the panels match whatever page is centered at start. It returns
		// early if no page is centered yet or the centered object has no SelnezaMenuItem.
		OnDragFinished();
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	/// <summary>
	/// 対象IDのインフォ情報を生成する
	/// </summary>
	/// <param name="pageInfo">ガチャページの情報</param>
	/// <param name="parentManager">親のGachaPageManager</param>
	public void SelnezaCreater(stGachaPageInfo pageInfo, GachaPageManager parentManager)
	{
		GameObject instance = null;
		SelnezaMenuItem item = null;
		// Types 0, 3 and 4 share the box prefab but use different setup calls. Types 1 and 2 use
		// the beginner prefab.
		switch (pageInfo.selnezaType)
		{
		case 0:
			instance = m_BoxSelnezaInsObject;
			instance = NGUITools.AddChild(m_parentObject, instance);
			item = instance.GetComponent<SelnezaMenuItem>();
			item.SetParam(pageInfo);
			break;
		case 1:
		case 2:
			instance = m_beginnerSelnezaInsObject;
			instance = NGUITools.AddChild(m_parentObject, instance);
			item = instance.GetComponent<SelnezaMenuItem>();
			item.SetBeginnerParam(pageInfo);
			break;
		case 3:
			instance = m_BoxSelnezaInsObject;
			instance = NGUITools.AddChild(m_parentObject, instance);
			item = instance.GetComponent<SelnezaMenuItem>();
			item.SetBoxSelnezaParam(pageInfo);
			break;
		case 4:
			instance = m_BoxSelnezaInsObject;
			instance = NGUITools.AddChild(m_parentObject, instance);
			item = instance.GetComponent<SelnezaMenuItem>();
			item.SetTimeLimitSelnezaParam(pageInfo);
			break;
		}

		// The y offset comes from how many pages already exist: the first page sits at 0, the
		// second at -420 and the third at -840.
		instance.transform.localPosition = new Vector3(0, -420 * m_selnezaObjectList.Count, 0);
		m_selnezaObjectList.Add(instance);

		// 親のGachaPageManagerのセット
		item.SetParentManager(parentManager);
		
		if (item.m_bannerObject != null)
		{
			// The texture loader component is added to this manager, not to the page, one per
			// created page that has a banner.
			this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
				item.m_bannerObject, pageInfo.m_bannerURL, true);
		}

		// スクロールをリセット
		m_ScrollReseter.GetComponent<ScrollReseter>().ResetScroll();
		return;
	}
	
	/// <summary>
	/// 生成したダスページのリスト数を取得する
	/// </summary>
	/// <returns>ダス数</returns>
	public int GetLength()
	{
		return m_selnezaObjectList.Count;
	}
	
	/// <summary>
	/// 生成したダスページを削除する
	/// </summary>
	public void SelnezaDeleter()
	{
		foreach(Transform child in m_parentObject.transform)
		{
			Destroy(child.gameObject);
		}
	}

	void OnDragFinished()
	{
		GameObject centerObj = m_parentObject.GetComponent<UICenterOnChild>().centeredObject;
		if (centerObj == null)
		{
			return;
		}
		var centerMenuItem = centerObj.GetComponent<SelnezaMenuItem>();
		if (centerMenuItem == null)
		{
			return;
		}

		UpdateUpperRightInfo(centerMenuItem.GetSelnezaId());
		UpdateUpperLeftInfo(centerMenuItem.GetSelnezaId());
	}

	void UpdateUpperRightInfo(int selnezaId)
	{
		string text = GachaMenu_NW_Manager.GetInst().GetUpperInfoText(selnezaId);
		// The panel is shown only for non-empty text. Its ViewBase is added on first use, and
		// later calls reuse it.
		m_objUpperText.SetActive(!string.IsNullOrEmpty(text));
		if (!string.IsNullOrEmpty(text))
		{
			ViewBase so = m_objUpperText.GetComponent<ViewBase>();
			if (so == null)
			{
				so = m_objUpperText.AddComponent<ViewBase>();
			}
			string textCount = GachaMenu_NW_Manager.GetInst().GetUpperInfoCountText(selnezaId);
			so.GetScript<UILabel>("lab_number_02").text = textCount;
			so.GetScript<UILabel>("lab_title_01").text = text;
			
			UITexture iconTexture = so.GetScript<UITexture>("Icon_UItexture");
			iconTexture.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(iconTexture, DataBase.GetSerial10TicketIcon(), true);
		}
	}

	void UpdateUpperLeftInfo(int selnezaId)
	{
		// The left panel is hidden first and shown again only when a matching entry is found, so a
		// page with no entry leaves it hidden.
		m_selnezaLeftInfo[0].transform.parent.gameObject.SetActive(false);
		stSelnezaAddInfo[] selnezaInfo = GachaMenu_NW_Manager.GetInst().GetSelnezaAddInfoList();

		if (selnezaInfo == null)
		{
			return;
		}
		foreach (stSelnezaAddInfo info in selnezaInfo)
		{
			// An entry matches when its id array contains this page id and at least one of title,
			// time or contents is non-empty. The first matching entry wins.
			bool isActive = (info.m_selnezaID != null && System.Array.Exists(info.m_selnezaID, id => id == selnezaId));
			isActive &= !string.IsNullOrEmpty(info.m_descritionTitle)
				|| !string.IsNullOrEmpty(info.m_descritionTime)
				|| !string.IsNullOrEmpty(info.m_descritionContents);
			if (!isActive)
			{
				continue;
			}
			m_selnezaLeftInfo[0].transform.parent.gameObject.SetActive(true);
			// The label slots are fixed: 0 holds the time, 1 the contents and 2 the title.
			m_selnezaLeftInfo[0].text = info.m_descritionTime;
			m_selnezaLeftInfo[1].text = info.m_descritionContents;
			m_selnezaLeftInfo[2].text = info.m_descritionTitle;
			break;
		}
	}

	void SetActiveUpperObjects(bool bActive)
	{
		m_objUpperText.SetActive(bActive);
		// The left panel is reached as the parent of the first label; there is no field of its own
		// for it.
		m_selnezaLeftInfo[0].transform.parent.gameObject.SetActive(bActive);
	}
}
