/*
 * Shows an announcement image loaded from an asset bundle path and sizes it from the file name.
 * SetAnnounce starts the texture load, then reads the fifth underscore-separated field of the last
 * path segment as a pixel height. It applies that height to the texture and its BoxCollider, and
 * enables the drag panel only for images taller than 540. Update reapplies a stored nonzero height
 * every frame, and ResetFlagOn scrolls the panel back to its start.
 */
using UnityEngine;

public class AssetInfomation : MonoBehaviour {
	/// ドラッグパネル
	public UIDraggablePanel m_assetAnnounceDragPanel;
	/// テクスチャパネル
	public UITexture m_assetAnnounceImage;
	/// Path
	public string m_path;
	/// 高さ
	public int m_height;

	//===================================================
	/// <summary>初期化処理</summary>
	// Use this for initialization
	void Start () {

	}
	//===================================================
	#region ドラッグパネル
	void Update () {

		// m_height stays 0 until SetAnnounce parses a height, so until then the texture keeps
		// whatever height it already has.
		if( m_height != 0 ){
			m_assetAnnounceImage.height = m_height;
		}

	}
	//===================================================
	/// <summary>アナウンス情報をセットする</summary>
	public void SetAnnounce( string path ){
		m_path = path;

		// An empty path loads nothing and leaves m_height and the drag panel unchanged.
		if( m_path == null || m_path == string.Empty ){
			return;
		}

		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_assetAnnounceImage, m_path, true );
		
		
		#region　ファイル名でテクスチャサイズを設定する
		
		string[] conpath = m_path.Split( '/' );
		// Example: "a/ann_01_02_03_720_x.png" gives fileName[4] = "720". The field must be
		// followed by another underscore, because "720.png" would make int.Parse throw.
		string[] fileName = conpath[conpath.Length-1].Split( '_' );
		int heightIndex = 4;
		if( fileName.Length > heightIndex && fileName[heightIndex] != null && fileName[heightIndex] != string.Empty ){
			
			m_height = int.Parse(fileName[heightIndex]);
			if( m_height != 0 ){
				m_assetAnnounceImage.height = m_height;
				
				BoxCollider col = m_assetAnnounceImage.gameObject.GetComponent<BoxCollider>();
				col.size = new Vector3( col.size.x, m_height, col.size.z );
				// Integer division puts the centre half the height below the top edge, so the
				// collider spans downward from it: 721 gives -360.
				col.center = new Vector3( 0, -(m_height/2), 0 );
				
			}
			/// 高さ540以下ならドラッグパネル無効化
			if( m_assetAnnounceImage.height <= 540 ){
				m_assetAnnounceDragPanel.enabled = false;
			}
			else{
				m_assetAnnounceDragPanel.enabled = true;
			}
		}
		#endregion
		
	}
	//===================================================
	/// <summary>パスが空かどうかを返す</summary>
	public bool PathNullCheak()
	{
		if( m_path == null || m_path == string.Empty ){
			return( true );
		}
		return( false );
	}
	//===================================================
	/// <summary>強制的にパスを始端に戻す</summary>
	public void ResetFlagOn(){
		m_assetAnnounceDragPanel.ResetPosition();
	}

	#endregion

}
