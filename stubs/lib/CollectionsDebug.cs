// Stand-in for the lib.collections.debug library: the game imports the namespace and uses nothing from it.
namespace lib.collections.debug
{
	internal static class Marker
	{
	}
}
