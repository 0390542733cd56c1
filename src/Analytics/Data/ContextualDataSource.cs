using System;
using System.Reflection;
using Analytics.Events;

namespace Analytics.Data
{
	/// <summary>
	/// A data source whose one key takes its value from a different method per event type: the
	/// [ContextualDataRelay] method registered for the event's type, else for the nearest of its
	/// base types.
	/// </summary>
	public abstract class ContextualDataSource : BaseAnalyticsDataSource
	{
		protected abstract object GetData(GameEvent gameEvent);

		/// <summary>
		/// Null when no relay is registered for the event's type or its base types.
		/// </summary>
		protected object GetDataForEventType(GameEvent gameEvent)
		{
			MethodInfo[] methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			for (Type type = gameEvent.GetType(); type != typeof(object); type = type.BaseType)
			{
				foreach (MethodInfo method in methods)
				{
					foreach (ContextualDataRelayAttribute relay in method.GetCustomAttributes<ContextualDataRelayAttribute>())
					{
						if (relay.EventType.Contains(type))
						{
							return method.Invoke(this, new object[] { gameEvent });
						}
					}
				}
			}
			return null;
		}
	}
}
