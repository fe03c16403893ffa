// Stand-in for CustomLitJson (a copy of the LitJson plug-in under its own namespace): the game's files only name
// its namespace (which another assembly shows only when it holds a type) and call none of its members,
// so it holds the plug-in's main class, empty.
namespace CustomLitJson
{
	public static class JsonMapper
	{
	}
}
