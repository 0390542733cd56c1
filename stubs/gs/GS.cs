// Stand-in for the gs backend SDK and its server: in process, no network.
using System.Collections;

namespace gs
{
	public static partial class GS
	{
		public static bool Ready { get; private set; }

		/// <summary>
		/// Connects to the in-process server; the answer comes a frame later, as it would over a network.
		/// </summary>
		public static IEnumerator Init()
		{
			Ready = false;
			Api.SocialId = null;
			yield return null;
			Ready = true;
		}
	}
}
