// Stand-in for the DOTween plug-in (DG.Tweening): the game's files only name its namespace,
// which another assembly shows only when it holds a type, so it holds the plug-in's main class, empty.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
