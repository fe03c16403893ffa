/*
 * Places a menu plate under a parent and wires its UIButtonMessage so that a press calls the named
 * function on the target.
 */
using UnityEngine;

//メニュー用プレート
public class MenuPlate : BaseManager
{
	public UILabel m_label;

	public void SetParam(float y, Transform parent, GameObject target, string func, string label)
	{
		SetParam(0.0f, y, parent, target, func, label);
	}

	public void SetParam(float x, float y, Transform parent, GameObject target, string func, string label)
	{
		// Assigning transform.parent keeps the world transform, so position and scale are set in
		// local space afterwards.
		transform.parent = parent;
		transform.localPosition = new Vector3(x, y, 0.0f);
		transform.localScale = Vector3.one;

		//押された時に呼ぶ関数
		GetComponent<UIButtonMessage>().target = target;
		GetComponent<UIButtonMessage>().functionName = func;

		m_label.text = label;
	}
}
