using System;

namespace Analytics.Data
{
    /// <summary>
    /// Specifies one of the Data Providers
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class DataProviderAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Analytics.Data.DataProviderAttribute"/> class.
        /// </summary>
        /// <param name="name">The JSON key returned by the tagged method.</param>
        public DataProviderAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            private set;
        }
    }

	/// <summary>
	/// Registers the "EventCompPct" and "EventName" keys; both providers always return null.
	/// </summary>
	public sealed class EventDataSource : BaseAnalyticsDataSource
	{
		private const string EVENT_COMPLETION_PERCENTAGE = "EventCompPct";
		private const string EVENT_NAME = "EventName";

        [DataProvider(EVENT_COMPLETION_PERCENTAGE)]
        private object EventCompletionPercentage(GameEvent gameEvent)
        {
            return null;
        }

        [DataProvider(EVENT_NAME)]
        private object EventName(GameEvent gameEvent)
        {
            return null;
        }
	}
}
