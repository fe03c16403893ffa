/*
 * Names the PlayerPrefs keys for the asset header timestamp and group change.
 */
using UnityEngine;

public class PlayerPrefsDefine
{
	public static readonly string KEY_ASSET_HEADER_TIMESTAMP= "ASSET_HEADER_TIMESTAMP";
	public static readonly string KEY_GROUP_CHANGE			= "GROUP_CHANGE";
}
