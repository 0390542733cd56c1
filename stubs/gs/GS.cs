// Stand-in for the gs backend SDK and its server: in process, no network.
using System.Collections;

namespace gs
{
	public static partial class GS
	{
		/// <summary>
		/// Connects to the in-process server; the answer comes a frame later, as it would over a network.
		/// </summary>
		public static IEnumerator Init()
		{
			Api.SocialId = null;
			yield return null;
		}
	}
}
