/*
 * Touching sets UserOperation.g_tuchAction[0] to true; releasing does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftButtonMessage : MonoBehaviour
{
	// 触った時に呼ばれます。
	private void LeftListenerTuch()
	{
		UserOperation.g_tuchAction[0] = true;
	}


	// 離したときに呼ばれます。
	private void LeftListenerRelease()
	{
	}
}
