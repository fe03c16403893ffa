using UnityEngine;

public class AttachAssetBundleTexture : MonoBehaviour
{
	private enum EState
	{
		eRequest,
		eDownloadWait,
		eComplete,
	}
	private EState m_eState;
	public UITexture m_sUITexture;
	public string m_sAssetPath;

	//ローディングアイコン表示するかどうか.
	public bool m_bDispIcon;
	public bool m_bLoading;	//ローディングアイコンが表示されているか.
	public int m_iHeight;
	public int m_iWidth;
	public Vector3 m_vScale;


	private void Remove()
	{
		AttachAssetBundleTexture[] ars = gameObject.GetComponents<AttachAssetBundleTexture>();
		for(int i = 0; i < ars.Length; ++i)
		{
			if(ars[i] == this)
			{
				continue;
			}
			if(m_sUITexture == ars[i].m_sUITexture)
			{
				ars[i].Cancel();
				Destroy(ars[i]);
			}
		}
	}

	void OnDestroy()
	{
		Cancel();
	}

	public void Cancel()
	{
		if(m_bLoading && null != m_sUITexture)
		{
			//縮小表示したり、小さい表示にしたりしている場合はサイズも戻す.
			m_sUITexture.transform.localScale = m_vScale;
			m_sUITexture.height = m_iHeight;
			m_sUITexture.width = m_iWidth;
			m_bLoading = false;
		}
	}


	public void SetInfo(UITexture tex, string path, bool dispLoadingIcon = true)
	{
		m_sAssetPath = path;
		m_sUITexture = tex;
		Remove();

		m_bDispIcon = dispLoadingIcon;
		m_vScale = m_sUITexture.transform.localScale;
		m_iHeight = m_sUITexture.height;
		m_iWidth = m_sUITexture.width;
		//指定のパスのアセットバンドルはダウンロード済みだったら
		if(AssetBundleCtrl.sInstance.IsLoadedResource(path))
		{
			DownloadWait();
		}
		else
		{
			// リソースの非表示中の読み込みを防ぐ
			// enabled プロパティをオフにしてテクスチャを入れ替える
			bool isCur = m_sUITexture.enabled;
			m_sUITexture.enabled = false;
			m_sUITexture.mainTexture = AssetBundleCtrl.sInstance.LoadingTexture;
			m_sUITexture.enabled = isCur;

			m_bLoading = true;//ローディング中.

			m_sUITexture.MakePixelPerfect();
			float heightRatio = (float)m_iHeight/(float)m_sUITexture.height;
			float widthRatio = (float)m_iWidth/(float)m_sUITexture.width;
			float ratio = Mathf.Min(heightRatio, widthRatio);
			if(1.0f > ratio)
			{
				m_sUITexture.height = (int)((float)m_sUITexture.height*ratio);
				m_sUITexture.width = (int)((float)m_sUITexture.width*ratio);
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		switch(m_eState)
		{
		case EState.eRequest:
			Request();
			break;
		case EState.eDownloadWait:
			DownloadWait();
			break;
		case EState.eComplete:
			Destroy(this);
			break;
		}
	}

	private void Request()
	{
		//１つづつでは無く、沢山リクエストし過ぎると落ちる(main.unityファイルの大きさ問題？）
		if(1 < AssetBundleCtrl.sInstance.ReqCount)
		{
			return;
		}
		if(!AssetBundleCtrl.sInstance.requestAsset(m_sAssetPath))
		{
		}
		m_eState = EState.eDownloadWait;
		DownloadWait();
	}
	
	private void DownloadWait()
	{
		if(null == m_sUITexture)
		{
			m_eState = EState.eComplete;
		}
		else if(AssetBundleCtrl.sInstance.IsCanceled(m_sAssetPath))
		{
			m_eState = EState.eComplete;
		}
		else if(!AssetBundleCtrl.sInstance.isLoading(m_sAssetPath))
		{
			Object[] objs = AssetBundleCtrl.sInstance.getResource(m_sAssetPath);
			// リソースの非表示中の読み込みを防ぐ
			// enabled プロパティをオフにしてテクスチャを入れ替える
			bool isCur = m_sUITexture.enabled;
			m_sUITexture.enabled = false;
			m_sUITexture.mainTexture = (Texture)objs[0];
			m_sUITexture.enabled = isCur;

			if(m_bLoading)
			{
				m_sUITexture.transform.localScale = m_vScale;
				m_sUITexture.height = m_iHeight;
				m_sUITexture.width = m_iWidth;
			}
			m_eState = EState.eComplete;
			m_bLoading = false;
		}
	}
	
}
