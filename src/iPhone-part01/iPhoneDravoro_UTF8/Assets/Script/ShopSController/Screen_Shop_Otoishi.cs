/*
 * Shows the voice-stone shop popup once the shop list access finishes, then reports when it
 * closes. Init stores the close callback and starts a coroutine. That coroutine starts the
 * eGetShopList access, polls the network manager each frame until it ends, tells the caller, and
 * instantiates the popup prefab under this object. Update then calls the close callback whenever
 * that popup exists but is inactive.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 声石ショップ
/// </summary>
public class Screen_Shop_Otoishi : ScreenBase
{
    GameObject m_objScreen;
    System.Action m_didClose;
	
	public Screen_Shop_Otoishi()
	{

	}

    public override void Dispose()
    {
        if( m_objScreen != null )
        {
            GameObject.Destroy( m_objScreen );
        }
        base.Dispose();
    }

	public void Init( System.Action<bool> didConnectEnd, System.Action didClose )
	{
        m_didClose = didClose;
        StartCoroutine(InitInteranlProc(didConnectEnd));
    }

    IEnumerator InitInteranlProc(System.Action<bool> didConnectEnd)
    {
        //読み込み前に伝えるための
        bool bConnected = false;

        //データ取得
        Shop_NW_Manager.GetInst().StartAccess(Shop_NW_Manager.eAccessKind.eGetShopList);
        // The loop has no failure or timeout exit, so the connect callback is reached only with
        // true.
        while (true)
        {
            if (Shop_NW_Manager.GetInst().IsAccessEnd())
            {
                //接続成功
                bConnected = true;
                break;
            }

            yield return null;
        }

        //結果表示
        if (didConnectEnd != null)
        {
            didConnectEnd(bConnected);
        }

        //スクリーンの表示を開始
        DispStart();
    }

    void DispStart()
    {
        //声石ショップ
        m_objScreen = ObjectGenerator.SharedInstance.InstantiatePrefab(gameObject, "UI Root (2D)_01_shop_pop_open_pref");
    }

    void Update()
    {
        //画面が閉じられたら終了処理
        if (m_objScreen != null && !m_objScreen.activeSelf && m_didClose != null)
        {
            m_didClose();
        }
    }
}
