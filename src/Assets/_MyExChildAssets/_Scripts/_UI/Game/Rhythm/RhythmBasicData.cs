/// <summary>
/// Holds three public float rhythm values, zeroed by the parameterless constructor or set together
/// by the other.
/// </summary>
public class RhythmBasicData
{
	//1小節の時間
	public float m_oneShousetuTime;

	//スピード
	public float m_speed ;

	//テンポ
	public float m_temp ;

	public RhythmBasicData()
	{
		m_oneShousetuTime = 0;

		m_speed = 0;

		m_temp = 0;
	}

	/// <summary>
	/// Stores the arguments unchecked, so zero or negative values pass through.
	/// </summary>
	public RhythmBasicData(float oneShousetuTime , float speed , float temp )
	{
		m_oneShousetuTime = oneShousetuTime ;

		m_speed = speed ;

		m_temp = temp ;
	}
} 
