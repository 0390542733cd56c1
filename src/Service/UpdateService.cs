using System.Collections.Generic;

namespace Service
{
	public class UpdateService
	{
		public UpdateService()
		{
			Updates = new List<UpdateReceiver>();
		}

		public List<UpdateReceiver> Updates { get; private set; }

		/// <summary>
		/// Runs over a copy, so a receiver may remove itself while it is updated.
		/// </summary>
		public void OnUpdate()
		{
			foreach (UpdateReceiver receiver in Updates.ToArray())
			{
				receiver.OnUpdate();
			}
		}
	}
}
