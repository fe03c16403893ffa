//共通計算の名前空間( ポイント交換が using する )
namespace CommonCalc
{
}
