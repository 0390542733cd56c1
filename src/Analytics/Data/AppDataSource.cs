/*
 * Supplies the app's bundle identifier to analytics under the "bundle_id" key, through a provider
 * method tagged with the DataProvider attribute.
 */
using Analytics.Events;

namespace Analytics.Data
{
    public sealed class AppDataSource : BaseAnalyticsDataSource
    {
        private const string BUNDLE_ID = "bundle_id";

        public AppDataSource()
        {
        }

        [DataProvider(BUNDLE_ID)]
        private object BundleID(GameEvent gameEvent)
        {
            return UnityEngine.Application.bundleIdentifier;
        }
    }
}
