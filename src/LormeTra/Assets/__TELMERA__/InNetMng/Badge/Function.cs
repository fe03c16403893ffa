//*************************************************************************************
//
//Functionの名前空間
//
//  MyPage_NW_Manager.cs が using Function.DefineClass / Function.EventBus で取り込む名前空間
//  ( 取り込むだけで中の型は使われていない )
//
//*************************************************************************************

namespace Function.DefineClass
{
}

namespace Function.EventBus
{
}
