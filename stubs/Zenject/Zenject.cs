// Stand-in for the Zenject dependency injection library: the game imports the namespace and uses nothing from it.
namespace Zenject
{
	internal static class Marker
	{
	}
}
