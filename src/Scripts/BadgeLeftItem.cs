/*
 * Unity component whose CreateItem method is empty, so calling it has no effect.
 */
using UnityEngine;

public class BadgeLeftItem : MonoBehaviour {

	public void CreateItem() {

	}
}
