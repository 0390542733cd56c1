// Stand-in for the Fingers touch gestures library: the game imports the namespace and uses nothing from it.
namespace Fingers
{
	internal static class Marker
	{
	}
}
