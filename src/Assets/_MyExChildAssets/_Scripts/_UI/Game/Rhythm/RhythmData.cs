public class RhythmData
{
	//参照時間
	public float m_time;
	//0:青１　1:青２　2:赤１　3:赤２　ノータップはすべて偶数
	public int m_colorType;

	//0:ノータップ　1:タップ１　2:タップ２　3:タップ３
	public int m_tapType;

	//1が左　２は上　３は右　４は下
	public int m_positionType;

    /// <summary>
    /// Defaults mean time 0, blue 1, no tap; position 0 matches none of the four directions.
    /// </summary>
    public RhythmData()
    {
		m_time         = 0;
		m_colorType    = 0;
		m_tapType      = 0;
		m_positionType = 0;
    }

    public RhythmData(float time , int colorType , int tap , int position) : this() 
	{
		m_time         = time;
		m_colorType    = colorType;
		m_tapType      = tap;
		m_positionType = position;
	}
}
