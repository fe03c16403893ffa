/// <summary>
/// Names eleven consecutive int values from 0 to 10; eEnumMax is 11, one past the last value and
/// equal to their count.
/// </summary>
public enum eTEXT_STAGE_NAME : int
{
    eSTAGE_NAME0 = 0,
    eSTAGE_NAME1 = 1,
    eSTAGE_NAME2 = 2,
    eSTAGE_NAME3 = 3,
    eSTAGE_NAME4 = 4,
    eSTAGE_NAME5 = 5,
    eSTAGE_NAME6 = 6,
    eSTAGE_NAME7 = 7,
    eSTAGE_NAME8 = 8,
    eSTAGE_NAME9 = 9,
    eSTAGE_NAME10 = 10,
    eEnumMax = 11
}
