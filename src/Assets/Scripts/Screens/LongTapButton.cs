using UnityEngine;

/// <summary>
/// 長押しできるボタン
/// </summary>
public class LongTapButton : MonoBehaviour
{
}
