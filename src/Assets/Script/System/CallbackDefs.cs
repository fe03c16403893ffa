//コールバック定義の名前空間( 各APIが using する )
namespace CallbackDefs
{
}
