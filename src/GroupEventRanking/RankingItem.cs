using UnityEngine;
using System.Collections.Generic;	// リスト使用に必要

/// <summary>
/// ランキングデータ
/// </summary>
public class RankingItem
{
    public	string	name;		//ハンドルネーム
    /// <summary>
    /// The score is held as display text, not as a number.
    /// </summary>
    public	string	score;		//得点
}
