/*
 * Represents one slot on the formation stage, addressed by a 1-based unit number and a 1-based
 * place. Both are reduced by one when indexing the unit arrays. Start wires tap and long tap to
 * the manager and fills labels and textures from GameStateManager.g_UnitData. Later, Update runs
 * Refresh once for each flag set by SetNeedRefresh, rebuilding the display from the manager's
 * edited m_unitParam. Dropping a list face or a stage clone onto the slot moves parameters and ids
 * between slots. The changes reach the manager through SetID and CalcEditParameter, and
 * ChangeStageAttr recolors the stage floor.
 */
using UnityEngine;

public class UnitStageItem : MonoBehaviour {

    //キャラのIDを保存行う
    private int m_id = 0;

	//ユニットパフォーマンスの更新時Flag
	private bool m_needRefresh = true;

	//ステージの場所を設定保存する
	public int m_placeId = (int)eUnitPlace.eUNIT_PLACE_CENTER;
	//どのユニットか設定保存する
	public int m_UnitNo = 1;

	//キャラクターの詳細情報の取得
	private UnitParameter m_param;

	//クローンを作成するか判別するフラグ
	public bool m_isMakeClone = false;

	//初期化判定のフラグ
	private bool m_isInit = false;

	//キャラクター名呼び出し
	public UILabel m_name;

	//パフォマンス表記
	public UILabel m_pPoint;

	//メンタル表記
	public UILabel m_mPoint;

	//キャラクター背景の呼び出し
	public UITexture m_charaBG;

	//レア度の呼び出し
	public UITexture m_rare;

	//出現する背景の呼び出し
	public GameObject m_emptyBG;

	//キャラクターの推し表記情報の取得
    public UILabel m_oshiText;

	//推しランク情報の保存
    public GameObject m_oshiRank;

    //ユニットマネージャーの呼び出し
    public UnitChangeManager m_manager;

	/// <summary>
	/// Looks the manager up in Awake so it is set before Start registers the tap handlers; the
	/// scene needs an object named UnitChangeManager.
	/// </summary>
	void Awake()
	{
        //マネージャーオブジェクト情報を取得
		m_manager = GameObject.Find("UnitChangeManager").GetComponent<UnitChangeManager>();
	}

	void Start () 
	{
		//LongTapButtonクラスの情報の変数に代入する
		//タップ情報取得
		LongTapButton tap = GetComponent<LongTapButton>();
        //LongTapienumの追加タップイベント
		EventDelegate.Add(tap.onTap,() => {
			//情報が入っている場合は処理を開始する
			if (m_manager != null )
			{
				//ユニットを決定する(メソッド)
				Decide();
			}
		});
		
		// The long tap goes through SendMessage, so the manager needs a method named
		// LongTapStageItem that accepts this GameObject.
		EventDelegate.Add(tap.onLongTap,() => {
			//情報が入っている場合は処理を開始する
			if (m_manager != null) 
			{
				//ユニット編成のロングタップイベント
				m_manager.SendMessage("LongTapStageItem", this.gameObject);
			}
		});

		//ユニット情報が入っているか判定
        m_param = GameStateManager.g_UnitData[m_UnitNo - 1, m_placeId - 1];
		//ユニット情報がnull場合は処理されない
        if (m_param.originalId == 0) 
		{
			//キャラクターの名前の「null」を表示
			m_name.text = string.Empty;
			//初期パフォーマンスの点数の「null」を表示
			m_pPoint.text = 0.ToString();
			//初期メンタルの点数の「null」を表示
			m_mPoint.text = 0.ToString();
            //初期推しの一覧の「null」を表示
            m_oshiText.text = string.Format("[FFFFFF]{0}", 0 + "/" + 0);
            //推しのランクの「非表示」にする
            m_oshiRank.SetActive(false);
			// For an empty slot the labels are zeroed and Start ends here, so m_id stays 0, no
			// texture is loaded and m_emptyBG keeps its scene state.
			return;
		}

        // Always true at this point, because the array index above already used m_UnitNo - 1; m_id
        // copies the id from the same slot.
        if (m_UnitNo > 0)
        {
            m_id = GameStateManager.g_UnitData[m_UnitNo - 1, m_placeId - 1].id;
        }

        //キャラクター情報の取得
        gameObject.AddComponent<AttachAssetBundleTexture>().
            SetInfo(GetComponent<UITexture>().GetComponent<UITexture>(), DataBase.GetCharacterFace(m_param), true);

        gameObject.AddComponent<AttachAssetBundleTexture>().
            SetInfo(m_charaBG.GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(m_param.attr), true);

        gameObject.AddComponent<AttachAssetBundleTexture>().
            SetInfo(m_rare.GetComponent<UITexture>(), DataBase.GetCharacterFaceLvFrame(m_param.rarity), true);

        //メンバー情報からメンバー名の取得
        m_name.text = SystemGlobalText.Instance.GetText(SystemGlobalText.eTable.eTABLE_MEMBER_SUB, m_param.id);
		//メンバー情報からパフォーマンスの点数の取得
		m_pPoint.text = m_param.perf.ToString();
		//メンバー情報からメンタルの点数の取得
        m_mPoint.text = m_param.ment.ToString();

		//出現する背景の「非表示」設定
		m_emptyBG.SetActive(false);
		
		//推しの一覧判定のフラグ
		bool bOshi = false;
        //メンバー情報に指定の推しの一覧ランクが入っている場合は、推しランキングの表記を表示する。
        for (int i = 1; i < 5; ++i)
        {
            //メンバー情報に指定のランキング情報があるか判定し、
            //画像の場所指定任意(m_oshiRank)
            if (m_param.friendshipRank == i)
            {
                // Ranks 1 to 4 use two-digit sprite names, for example rank 3 gives oshi_icon03_m;
                // any other rank leaves bOshi false and the icon is hidden.
                m_oshiRank.GetComponent<UISprite>().spriteName = "oshi_icon" + i.ToString("D2") + "_m";
                m_oshiRank.SetActive(true);
                bOshi = true;
                break;
            }
        }

        //推しランキング情報がランキング情報に入ってない場合は、非表示化
        if (!bOshi)
        {
            m_oshiRank.SetActive(false);
        }

        //現在値DataがMax値以上の場合
        if (m_param.friendship >= m_param.friendshipMax)
        {
            //今の値のMax値となった場合(背景を変化)
            m_oshiText.transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon_01";
            //現在値 / Max値 ==  100/100
            m_oshiText.text = string.Format("[FF1E00]{0}", m_param.friendship  + "/" + m_param.friendshipMax);
        }
        else
        {
            //初期表記
            m_oshiText.transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon_00";
            //現在値Data / Max値Data (100 / 0)
            m_oshiText.text = string.Format("[FFFFFF]{0}", m_param.friendship + "/" + m_param.friendshipMax);
        }
	}
	
	void Update () 
	{
        // Runs once: on the first frame the global slot holds a member, m_param is reloaded from
        // it but keeps the current m_id, and then m_isInit blocks further reloads.
        if (!m_isInit && GameStateManager.g_UnitData[m_UnitNo - 1, m_placeId - 1].originalId != 0)
        {
            m_param = GameStateManager.g_UnitData[m_UnitNo - 1, m_placeId - 1];
            m_param.id = m_id;
            m_isInit = true;
        }

		//ユニットパフォーマンスの更新が行われた場合の対応処理
		if (m_needRefresh)
		{
			// m_needRefresh starts true, so the first Update always calls Refresh; later calls
			// happen only after SetNeedRefresh, and several flags set in one frame cause a single
			// refresh.
			Refresh();
			m_needRefresh = false;
		}
	}

	//ドロップ判定
	void OnDrop(GameObject drag) 
	{
		//クラスにユニットフェイスアイテムが空欄処理以外の場合の処理
		if (drag.GetComponent<UnitFaceItem>() != null) 
		{
            //ユニット情報のStageItemの取得
            UnitStageItem[] unitStageItemList = FindObjectsOfType<UnitStageItem>();
            // Every slot in the scene that holds the dragged member (same originalId, or else the
            // same id) receives this slot's current member, so the drop swaps members instead of
            // duplicating one: with X on A and Y on B, dropping face X on B puts Y on A and X on
            // B.
            foreach (UnitStageItem item in unitStageItemList)
            {
                UnitParameter param = item.GetParam();
                if (param.originalId == drag.GetComponent<UnitFaceItem>().GetParam().originalId)
                {
                    // SetParam comes before SetID so that SetID's SetUnitData call records the
                    // slot's new member.
                    item.SetParam(m_param);
                    item.SetID(m_id);
                    item.ChangeStageAttr();
                }
                else
                {
                    UnitParameter moveParam = item.GetParam();
                    if (moveParam.id == drag.GetComponent<UnitFaceItem>().GetParam().id)
                    {
                        item.SetParam(m_param);
                        item.SetID(m_id);
                        item.ChangeStageAttr();
                    }
                }
            }

            //ユニットIDの引き渡し
			m_param = drag.GetComponent<UnitFaceItem>().GetParam();
			// m_param is replaced before SetID, so both the body texture load and the manager's
			// SetUnitData see the dropped member.
			SetID(drag.GetComponent<UnitFaceItem>().GetID());

			//ユニット編成データの引き渡し
			GameObject.Find("UnitChangeManager").GetComponent<UnitChangeManager>().CalcEditParameter();

			//ユニット編成ステージの切り替え
			ChangeStageAttr();
		}
		//ドロップ中、swap状態
		if (drag.GetComponent<UnitStageItem>() != null && drag.GetComponent<UnitStageItem>().m_isMakeClone) 
		{
			//IDの確保
			int swapId = 0;

			//IDの入れ替え
			swapId = m_id;

			//キャラクター情報の入れ替え
			UnitParameter swapParam = m_param;
			
			// Both parameters are swapped before either SetID call, so each SetUnitData call
			// records its slot's new member.
			m_param = drag.GetComponent<UnitStageItem>().GetParam();
			drag.GetComponent<UnitStageItem>().SetParam(swapParam);
			
			SetID(drag.GetComponent<UnitStageItem>().GetID());
			drag.GetComponent<UnitStageItem>().SetID(swapId);
			
			//ユニット編成データの引き渡し
			GameObject.Find("UnitChangeManager").GetComponent<UnitChangeManager>().CalcEditParameter();
			
			//ユニット編成ステージの切り替え
			ChangeStageAttr();
			// Both slots are recolored, because each now holds the other's member and attribute.
			drag.GetComponent<UnitStageItem>().ChangeStageAttr();
		}
	}

	// 更新処理
	public void Refresh()
	{
		//ユニット情報の更新
        if (m_UnitNo > 0)
        {
            // Reads the manager's edited m_unitParam rather than GameStateManager.g_UnitData,
            // which Start reads.
            m_param = m_manager.m_unitParam[m_UnitNo - 1, m_placeId - 1];
            m_id = m_param.id;
            //パスの値が0 = IDに値が入ってない処理
            if (m_param.originalId == 0)
            {
                //キャラクター名の空欄に変更
                m_name.text = string.Empty;
                //パフォーマンスの0に設定
                m_pPoint.text = 0.ToString();
                //メンタルの0に設定
                m_mPoint.text = 0.ToString();
                //推しの表記を0表記設定
                m_oshiText.text = string.Format("[FFFFFF]{0}", 0 + "/" + 0);
                //推しランキング表記を非表示に設定
                m_oshiRank.SetActive(false);
                // An empty slot returns before the clone check at the end, so ChangeStageAttr is
                // skipped and m_emptyBG is not hidden.
                return;
            }

            //出現する背景情報を非表示に設定
            m_emptyBG.SetActive(false);

            // A filled slot whose id reads 0 gets m_id 1, but m_param.id is left unchanged, so the
            // name lookup below still uses the stored value.
            if (m_id == 0)
            {
                m_id = 1;
            }
            //キャラクター情報の取得
            gameObject.AddComponent<AttachAssetBundleTexture>().
                SetInfo(GetComponent<UITexture>().GetComponent<UITexture>(), DataBase.GetCharacterFace(m_param), true);

            gameObject.AddComponent<AttachAssetBundleTexture>().
                SetInfo(m_charaBG.GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(m_param.attr), true);

            gameObject.AddComponent<AttachAssetBundleTexture>().
                SetInfo(m_rare.GetComponent<UITexture>(), DataBase.GetCharacterFaceLvFrame(m_param.rarity), true);

            //メンバー情報情報から「キャラクター名」を取得
            m_name.text = SystemGlobalText.Instance.GetText(SystemGlobalText.eTable.eTABLE_MEMBER_SUB, m_param.id);
            //メンバー情報情報から「パフォーマンスの点数」を取得
            m_pPoint.text = m_param.perf.ToString();
            //メンバー情報情報から「メンタルの点数」を取得
            m_mPoint.text = m_param.ment.ToString();

            //推しの一覧判定のフラグを設定
            bool bOshi = false;
            //メンバー情報に指定の推しの一覧ランクが入っている場合は、推しランキングの表記を表示する。
            for (int i = 1; i < 5; ++i)
            {
                //メンバー情報に指定のランキング情報があるか判定し、
                //画像の場所指定任意(m_oshiRank)
                if (m_param.friendshipRank == i)
                {
                    m_oshiRank.GetComponent<UISprite>().spriteName = "oshi_icon" + i.ToString("D2") + "_m";
                    m_oshiRank.SetActive(true);
                    bOshi = true;
                    break;
                }
            }

            //推しランキング情報がランキング情報に入ってない場合は、非表示化
            if (!bOshi)
            {
                m_oshiRank.SetActive(false);
            }

            //現在値DataがMax値以上の場合
            if (m_param.friendship >= m_param.friendshipMax)
            {
                //今の値のMax値となった場合(背景を変化)
                m_oshiText.transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon_01";
                //現在値 / Max値 ==  100/100
                m_oshiText.text = string.Format("[FF1E00]{0}", m_param.friendship + "/" + m_param.friendshipMax);
            }
            else
            {
                //初期表記
                m_oshiText.transform.parent.GetComponent<UISprite>().spriteName = "sinmit_unit_icon_00";
                //現在値Data / Max値Data (100 / 0)
                m_oshiText.text = string.Format("[FFFFFF]{0}", m_param.friendship + "/" + m_param.friendshipMax);
            }
        }

		//クローンが作成されたらユニット編成の重要度根拠表記の変更
		if(m_isMakeClone)
		{
			// Clone slots also recolor the stage floor on each refresh.
			ChangeStageAttr();
		}
	}
	
	//更新判定
	public void SetNeedRefresh()
	{
		m_needRefresh = true;
	}
	
	//新しいIDを設定する
	public void SetID(int id)
	{
        // The body texture is loaded only when the id changes, and it uses m_param as it is now,
        // so callers set the parameters first.
        if (id != m_id)
        {
            //キャラクター情報の取得
            gameObject.AddComponent<AttachAssetBundleTexture>().
                SetInfo(GetComponent<UITexture>(), DataBase.GetCharacterBody(m_param), true);
        }
	
		GameObject manager = GameObject.Find("UnitChangeManager");
		//ユニット編成のマネージャー情報のIDの取得
		manager.GetComponent<UnitChangeManager>().SetUnitData(m_placeId, m_param);
		
		// m_id is updated last, because the comparison above needs the old value.
		m_id = id;
	}
	
	//IDの値の取得
	public int GetID()
	{
		return m_id;
	}
	
	//パラメータ情報を取得
	public UnitParameter GetParam()
	{
		return m_param;
	}
	
	//指定のパラメータ情報の設定
	public void SetParam(UnitParameter param)
	{
		m_param = param;
	}

	//ステージ属性の切り替え
	public void ChangeStageAttr()
	{
		//アイドル時のステージのアトリビュート設定
		int[] active = { 0, 3, 2, 4, 1, 5 };

		//ステージ場所のアトリビュートの切り替え条件
		switch (m_param.attr)
		{
		// active maps m_placeId to the floor object's suffix: place 1 finds unit_stage_p_03 and
		// place 2 finds unit_stage_p_02. m_placeId must be 0 to 5, and an attribute outside these
		// five cases leaves the color unchanged.
		case (int)eUnitAttr.eUNIT_ATTR_PASSION:
			GameObject.Find("unit_stage_p_" + active[m_placeId].ToString("D2")).GetComponent<UISprite>().color = new Color(0.9764706f, 0.11372549f, 0.11372549f);
			break;
		case (int)eUnitAttr.eUNIT_ATTR_COOL:
			GameObject.Find("unit_stage_p_" + active[m_placeId].ToString("D2")).GetComponent<UISprite>().color = new Color(0f, 0.5019608f, 1f);
			break;
		case (int)eUnitAttr.eUNIT_ATTR_PURE:
			GameObject.Find("unit_stage_p_" + active[m_placeId].ToString("D2")).GetComponent<UISprite>().color = new Color(0f, 1f, 0.12941177f);
			break;
		case (int)eUnitAttr.eUNIT_ATTR_SMILE:
			GameObject.Find("unit_stage_p_" + active[m_placeId].ToString("D2")).GetComponent<UISprite>().color = new Color(0.9137255f, 0.78039217f, 0f);
			break;
		case (int)eUnitAttr.eUNIT_ATTR_ELEGANCE:
			GameObject.Find("unit_stage_p_" + active[m_placeId].ToString("D2")).GetComponent<UISprite>().color = new Color(0.23921569f, 0f, 0.84705883f);
			break;
		}
	}

    /// <summary>
    /// The tap handler stores this slot's place as the manager's m_editMemID and then calls the
    /// manager's Change2OnlyMember.
    /// </summary>
    private void Decide()
    {
        // 選択されたキャラのIDを編集用に保持
        m_manager.m_editMemID = m_placeId;
        // もう一つの編成画面を表示
        m_manager.Change2OnlyMember();
    }
}
