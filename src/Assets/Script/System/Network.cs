//通信の名前空間( 各APIが using する )
namespace Network
{
}
