/*
 * Popup offering to pay with tickets or with stones. Create loads the prefab from Resources, makes
 * sure the script is attached and initialises it. Initialisation builds the shared popup
 * background, sets the message from haveNum and wires the three buttons. Any button plays the
 * close animation in a coroutine. After it ends, the callback gets true for the ticket button or
 * false for the stone button, and nothing for cancel; then Dispose tears the view down.
 */
using System;
using System.Collections;
using UnityEngine;

public class View_PopupTicket10 : ViewBase
{
    /// <summary>
    /// Receives true for the ticket button and false for the stone button; it is never called on
    /// cancel.
    /// </summary>
    private Action<bool> m_didTap;

	// 削除要求
	public override void Dispose()
	{
		// Removes the background built in InitInternal, then frees assets left unused once the
		// view is gone.
		PopUpManager.Instance.DestroyPopUpBG();
        Resources.UnloadUnusedAssets();
        base.Dispose();
	}
	
    /// <summary>
    /// 生成メソッド.
    /// </summary>
    /// <param name="haveNum">Have num.</param>
    /// <param name="didTap">Did tap.</param>
    public static View_PopupTicket10 Create(int haveNum, Action<bool> didTap)
    {
        var resource = Resources.Load("Game/selneza/UI Root (2D)_common_pop_01_S_10dassTicket") as GameObject;
        var instance = Instantiate(resource) as GameObject;
        var script = instance.GetComponent<View_PopupTicket10>();
        if (script == null)
        {
            // Covers a prefab that lacks the component.
            script = instance.AddComponent<View_PopupTicket10>();
        }
        script.InitInternal(haveNum, didTap);
 
		return script;
    }

    // 表示初期化
    private void InitInternal(int haveNum, Action<bool> didTap)
    {
        m_didTap = didTap;

		// 背景を生成
		PopUpManager.Instance.CreatePopUpBG();
		// メッセージを表示
		string message = string.Format(SystemGlobalText.Instance.GetText(0, 647), haveNum);
		// The message is entry 647 of text table 0, with haveNum filled into its {0} slot.
		GetScript<UILabel>("common_pop_text").text = message;
	
        EventDelegate.Add(GetScript<UIButton>("btn_cancel").onClick, DidTapCancel);
        EventDelegate.Add(GetScript<UIButton>("btn_otoishi").onClick, DidTapStone);
        EventDelegate.Add(GetScript<UIButton>("btn_ticket").onClick, DidTapTicket);
    }

    // キャンセルボタンタップ時
    private void DidTapCancel()
    {
        CloseWindow();
    }

    // OKボタンタップ時(OTOISHIを使う)
    private void DidTapStone()
    {
        CloseWindow(() =>
        {
            m_didTap(false);
        });
    }

    // OKボタンタップ時
    private void DidTapTicket()
    {
        CloseWindow(() =>
        {
            m_didTap(true);
        });
    }

    // ウィンドウを閉じる
    private void CloseWindow(Action didClose = null)
    {
        StartCoroutine(PlayCloseAnimation(didClose));
    }

    // 閉じるアニメーションを再生
    private IEnumerator PlayCloseAnimation(Action didClose)
    {
        // Cleared before the out animation starts; it is not restored, because the view is
        // disposed at the end.
        IsEnableButton = false;

        var anim = GetScript<AnimationController>("pivot_common_pop_all");
        anim.PlayOutAnimation();

        // 閉じるアニメーションが終わるまで待つ
        while (anim.IsPlayOutAnimation())
        {
            // Checks once per frame until the out animation finishes.
            yield return null;
        }

        // The choice is delivered before Dispose, while the view still exists.
        if (didClose != null)
        {
            didClose();
        }

        // 破棄
        Dispose();
    }
}
