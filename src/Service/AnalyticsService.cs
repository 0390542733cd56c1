using System;
using System.Collections.Generic;
using System.Reflection;
using Analytics.Data;

namespace Service
{
	/// <summary>
	/// Sends the analytics events, the game events of the Analytics.Events namespace, to the
	/// backend's analytics under their type's name. Creates one of each analytics data source and
	/// fills each event's payload with every [DataProvider] method whose parameter takes the event.
	/// A provider that fails on the event (one that casts it to another event type) adds nothing.
	/// </summary>
	public class AnalyticsService
	{
		private const string EVENTS_NAMESPACE = "Analytics.Events";

		private readonly List<Provider> providers = new List<Provider>();

		public AnalyticsService()
		{
			foreach (Type type in Util.ReflectionUtil.GetDerivedTypes<BaseAnalyticsDataSource>())
			{
				object source = Activator.CreateInstance(type);
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					foreach (DataProviderAttribute attribute in method.GetCustomAttributes<DataProviderAttribute>())
					{
						providers.Add(new Provider(attribute.Name, source, method));
					}
				}
			}
			GlobalState.EventService.Persistent.AddEventHandler<GameEvent>(OnGameEvent);
		}

		private void OnGameEvent(GameEvent gameEvent)
		{
			if (gameEvent.GetType().Namespace != EVENTS_NAMESPACE)
			{
				return;
			}

			Dictionary<string, object> payload = new Dictionary<string, object>();
			foreach (Provider provider in providers)
			{
				if (!provider.method.GetParameters()[0].ParameterType.IsInstanceOfType(gameEvent))
				{
					continue;
				}
				try
				{
					payload[provider.key] = provider.method.Invoke(provider.source, new object[] { gameEvent });
				}
				catch (TargetInvocationException)
				{
				}
			}
			gs.GS.Api.Analytics.TrackEvent(gameEvent.GetType().Name, payload);
		}

		private sealed class Provider
		{
			public readonly string key;
			public readonly object source;
			public readonly MethodInfo method;

			public Provider(string key, object source, MethodInfo method)
			{
				this.key = key;
				this.source = source;
				this.method = method;
			}
		}
	}
}
