// Stand-in for the LitJson plug-in: the game's files only name its namespace (which another assembly shows only
// when it holds a type) and call none of its members (their JSON goes through JSONObject), so it holds the
// plug-in's main class, empty.
namespace LitJson
{
	public static class JsonMapper
	{
	}
}
