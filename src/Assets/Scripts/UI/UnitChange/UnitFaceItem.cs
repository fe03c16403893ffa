/*
 * Represents one member face in the formation picker. SetUnitParam stores the member's parameters
 * and fills the name label, face and background textures and group label sprite. Each frame,
 * Update looks up UnitChangeManager by object name and shows the check square if this member's
 * originalId matches any of its five edit slots. Dragging passes the stored parameters to that
 * manager's DragStart.
 */
using UnityEngine;

public class UnitFaceItem : MonoBehaviour {

    //メンバー情報の取得
    private UnitParameter m_param;

    //キャラクターのIDの取得
    public int m_charaId;

    //グループマークの取得
    public GameObject m_groupLabel = null;

    //編成の四角のオブジェクト
    private GameObject m_checkObj;

    void Start()
    {
        //四角の取得
        m_checkObj = transform.Find("unit_facr_cha_check").gameObject;
    }

    //グループア名の画像パス取得
    static readonly string[] cGroupLabelPass = {
		"charactor_face_group_akb_ske",
		"charactor_face_group_akb",
		"charactor_face_group_ske",
		"charactor_face_group_nmb",
		"charactor_face_group_hkt"
    };

    void Update()
    {
        //編成に組み込まれているメンバーのアクティブ切り替え
        UnitChangeManager manager = GameObject.Find("UnitChangeManager").GetComponent<UnitChangeManager>();
		m_checkObj.SetActive(false);
		// The square is hidden first and then shown on any match, so it ends visible if at least
		// one of the five slots holds this member.
		for (int i = 0; i < 5; ++i)
		{
			if (( m_param.originalId == manager.GetEditParam(i).originalId ))
			{
				m_checkObj.SetActive(true);
			}
		}
    }

    void OnDestroy()
    {
        //グループマークの削除
        m_groupLabel = null;
    }

    //ドラッグ実行
    void OnDrag(Vector2 delta)
    {
        UnitChangeManager manager = GameObject.Find("UnitChangeManager").GetComponent<UnitChangeManager>();
        manager.GetComponent<UnitChangeManager>().DragStart(m_param);
    }

    //パスからIDの取得
    public int GetID()
    {
        return m_param.id;
    }

    //パスから情報の取得
    public UnitParameter GetParam()
    {
        return m_param;
    }

    //パスから情報の設定
    public void SetUnitParam(UnitParameter param)
    {
        m_param = param;

        GameObject charaIcon = transform.Find("character_face_select").transform.Find("character_face_000").gameObject;
        GameObject charaName = transform.Find("unit_facr_cha_name").gameObject;
        charaName.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(SystemGlobalText.eTable.eTABLE_MEMBER_SUB, m_param.id);
        GameObject charaBg = transform.Find("character_face_select").transform.Find("character_face_bg").gameObject;

        //キャラの顔アイコンを取得
        gameObject.AddComponent<AttachAssetBundleTexture>().
            SetInfo(charaIcon.GetComponent<UITexture>(), DataBase.GetCharacterFace(m_param), true);
        //キャラの顔アイコンの背景情報の取得
        gameObject.AddComponent<AttachAssetBundleTexture>().
            SetInfo(charaBg.GetComponent<UITexture>(), DataBase.GetCharacterFaceBg(m_param.attr), true);

        // The flags are tested in order and the first true one wins: a member with both akbFlag
        // and skeFlag gets index 1; with no flag set, index 0 stays.
        m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[0];
        if (param.akbFlag) m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[1];
        else if (param.skeFlag ) m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[2];
        else if (param.nmbFlag ) m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[3];
        else if (param.hktFlag ) m_groupLabel.GetComponent<UISprite>().spriteName = cGroupLabelPass[4];
    }
}
