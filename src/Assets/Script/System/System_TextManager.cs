//*************************************************************************************
//
//システム文字列の参照( SystemGlobalTextのシートから引く )
//
//*************************************************************************************

public class System_TextManager
{
	private	static	System_TextManager	g_srcInst	=	new System_TextManager();
	public	static	System_TextManager	GetInst()	{	return	g_srcInst;	}

	//シートと番号から文字列を返す
	public	string	GetText( ePAF_TextData eSheet , int iLabel )
	{
		return	SystemGlobalText.Instance.GetText( (int)eSheet , iLabel );
	}
}
