using UnityEngine;

/// <summary>
/// 推しメン選択( StartUp )画面のメンバープレート
/// タップで管理オブジェクトへ PushStartupItem、長押しで LongPushStartupItem( メンバー詳細 )を送る
/// </summary>
public class StartupItem : MonoBehaviour
{
	public GameObject	m_faceTexture;		// 顔画像( UITexture )
	public GameObject	m_nameLabel;		// メンバー名( UILabel )

	private GameObject		m_manager;		// PushStartupItem を受け取るマネージャー
	private UnitParameter	m_param;		// メンバー
	private UnitParameter	m_subParam;		// 2人目以降に選ばれた時のメンバー
	private bool			m_choiced;		// 選択中か

	private bool	m_pressFlag;			// 押している間
	private float	m_pressTime;			// 押している時間
	private bool	m_longPushed;			// 長押しを送った( 離した時のタップは送らない )
	private float	m_longPushTime = 1.0f;	// 長押しと見なす時間

	/// <summary>
	/// メンバーをセットする
	/// </summary>
	public void SetParam( GameObject manager, UnitParameter param, UnitParameter subParam, UIDraggablePanel panel )
	{
		m_manager	= manager;
		m_param		= param;
		m_subParam	= subParam;
		m_choiced	= false;

		// リストのスクロールに乗せる
		gameObject.GetComponent<UIDragPanelContents>().draggablePanel = panel;

		m_nameLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 4, m_param.id );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_faceTexture.GetComponent<UITexture>(), DataBase.GetCharacterFace( m_param ), true );
	}

	public UnitParameter GetParam()
	{
		return m_param;
	}

	public UnitParameter GetSubParam()
	{
		return m_subParam;
	}

	public bool IsChoiced()
	{
		return m_choiced;
	}

	public void SetChoice( bool choice )
	{
		m_choiced = choice;
	}

	void Update()
	{
		if( !m_pressFlag )
		{
			return;
		}
		m_pressTime += Time.deltaTime;
		if( m_pressTime >= m_longPushTime )
		{
			m_pressFlag		= false;
			m_longPushed	= true;
			if( m_manager != null )
			{
				m_manager.SendMessage( "LongPushStartupItem", gameObject );
			}
		}
	}

	//押した・離した
	void OnPress( bool isDown )
	{
		m_pressFlag = isDown;
		m_pressTime = 0.0f;
		if( isDown )
		{
			m_longPushed = false;
		}
	}

	//ドラッグしたら長押しを取り消す
	void OnDrag( Vector2 delta )
	{
		if( m_pressFlag && delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance )
		{
			m_pressFlag = false;
		}
	}

	//タップ
	void OnClick()
	{
		if( m_longPushed )
		{
			m_longPushed = false;
			return;
		}
		if( m_manager != null )
		{
			m_manager.SendMessage( "PushStartupItem", gameObject );
		}
	}
}
