using System.Globalization;

//*************************************************************************************
//
//JSONObjectの値の取り出し
//
//*************************************************************************************

public static class Util_JSON
{
	//値が無いか(null)
	public	static	bool	IsNull( JSONObject json )
	{
		return	json == null || json.IsNull;
	}

	//文字列で取得( 無ければ空文字 )
	public	static	string	GetString( JSONObject json , string strKey )
	{
		JSONObject	field	=	json == null ? null : json.GetField( strKey );
		if( IsNull( field ) )
		{
			return	string.Empty;
		}
		return	field.type == JSONObject.Type.STRING ? field.str : field.print();
	}

	//数値で取得( 文字列の数値も読む、無ければ0 )
	public	static	int		GetNumber( JSONObject json , string strKey )
	{
		JSONObject	field	=	json == null ? null : json.GetField( strKey );
		if( IsNull( field ) )
		{
			return	0;
		}
		if( field.type == JSONObject.Type.NUMBER )
		{
			return	field.useInt ? (int)field.i : (int)field.n;
		}
		int	iValue;
		int.TryParse( GetString( json , strKey ) , NumberStyles.Integer , CultureInfo.InvariantCulture , out iValue );
		return	iValue;
	}
}
