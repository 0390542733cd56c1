// Stand-in for the Foundation.Tasks library: the game imports the namespace and uses nothing from it.
namespace Foundation.Tasks
{
	internal static class Marker
	{
	}
}
