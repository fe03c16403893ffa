//----------------------------------------------------------------------------
//!	@brief	じゃんけん
//----------------------------------------------------------------------------
public enum JankenHand
{
	/// <summary>
	/// Hands start at 1, so the default value 0 is no hand.
	/// </summary>
	Guu = 1,
	Choki = 2,
	Paa = 3,
};

public enum JankenJadge
{
	Lose,
	Win,
	Draw,
};

//----------------------------------------------------------------------------
//!	@brief	攻防
//----------------------------------------------------------------------------
public enum KoubouInput
{
	Success = 1,
	Failed = 2,
};

public enum KoubouJadge
{
	Lose,
	Win,
	Draw_Attack,
	Draw_Defense,
	Draw_Miss,
	Win_Perfect,
	/// <summary>
	/// None is the last member (6), not 0, so an unassigned KoubouJadge reads as Lose. Likewise, an
	/// unassigned KoubouType reads as Defense.
	/// </summary>
	None,
};

public enum KoubouType
{
	Defense,
	Attack,
	None,
};

//!	@brief	ガチャ種別
public enum EnSelnezaType
{
	enNormal,
	en10Ren,
};
