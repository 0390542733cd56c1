// Stand-in for the gs backend SDK's reflection helpers (gs.util.reflect): the game imports the namespace and uses nothing from it.
namespace gs.util.reflect
{
	internal static class Marker
	{
	}
}
