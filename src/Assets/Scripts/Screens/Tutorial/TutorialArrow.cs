using UnityEngine;

/// <summary>
/// コンポーネント分割用クラス定義（矢印）
/// </summary>
public class TutorialArrow : ScreenBase {
};
