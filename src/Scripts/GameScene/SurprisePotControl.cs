using UnityEngine;

/// <summary>
/// ライブ中のサプライズポット( 星が入るポット )の制御
/// </summary>
public class SurprisePotControl : MonoBehaviour
{
	public static bool m_surprisePotMaxCheck;		// 全てのポットが埋まったか
}
