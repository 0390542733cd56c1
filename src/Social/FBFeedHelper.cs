/*
 * Static holder for a feed URI parsed from the Facebook URL in the global config on first use.
 */
using System;
using Newtonsoft.Json.Linq;
using Service;
using Util;

namespace Social
{
	public static class FBFeedHelper
	{
        private static readonly System.Uri feedLink = new System.Uri(GlobalState.Instance.Config.fbData.FB_URL);

        public static void PostReceivedLife()
        {

        }
    }
}
