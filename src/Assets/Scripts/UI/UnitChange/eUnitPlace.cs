/// <summary>
/// ユニットの立ち位置( 1始まり: UnitStageItem.m_placeId )
/// </summary>
public enum eUnitPlace
{
	eUNIT_PLACE_CENTER = 1,		// センター
}
