// Stand-in for the gs backend SDK's analytics calls (GS.Api.Analytics) and the server side that receives them:
// in process; the server keeps what it was sent (Tracked), so a run can read it back.
using System;
using System.Collections.Generic;

namespace gs
{
	public partial class Api
	{
		private analytics.Analytics m_Analytics;

		public analytics.Analytics Analytics
		{
			get { return m_Analytics ?? (m_Analytics = new analytics.Analytics()); }
		}
	}
}

namespace gs.analytics
{
	public class MTXTrackingData
	{
		public MTXTrackingData(string sku)
		{
			Sku = sku;
		}

		public string Sku { get; private set; }
		public Dictionary<string, object> ProductDetails { get; set; }
		public string ResponseCode { get; set; }
		public string StoreTransactionId { get; set; }
		public string MarketId { get; set; }
	}

	public partial class Analytics
	{
		// Stand-in only: the purchases tracked by this client, in order.
		public List<MTXTrackingData> TrackedMTX { get; } = new List<MTXTrackingData>();

		public void TrackMTX(MTXTrackingData data, Action<bool> callback)
		{
			bool ok = data != null && !string.IsNullOrEmpty(data.Sku);
			if (ok)
			{
				TrackedMTX.Add(data);
			}
			Api.Answer(callback, ok);
		}
	}
}
