/*
 * Both Unity callbacks have empty bodies, so the component adds no per-frame behaviour.
 */
using UnityEngine;

/// <summary>
/// リズム譜面をスライドして下から出てくるアニメーションのアニメーションを行う
/// 使用しているSpriteについて。元の画像サイズが前後によって違うので、画面の真ん中を基準にしてずらすようなアニメーションはできないので、
/// 各Spriteには一番左端を基準になるようにXを移動して置いています。
/// </summary>
public class SlideAnimation : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
