using System.Collections.Generic;
using Newtonsoft.Json;
using Questing.Restrictions;
using UnityEngine;
using Util;

namespace Questing
{
	/// <summary>
	/// The quests: the catalogue (Resources "Quests/Quests"), the restriction definitions
	/// (Resources "Quests/QuestRestrictionFactory"), the running quest per rating and when the
	/// running quests end.
	/// </summary>
	public class QuestService
	{
		public QuestService()
		{
			RestrictionFactory = GlobalState.AssetService.LoadAsset<QuestRestrictionFactory>("Quests/QuestRestrictionFactory");
			Data = JsonConvert.DeserializeObject<QuestData>(GlobalState.AssetService.LoadAsset<TextAsset>("Quests/Quests").text);
			Quests = new Dictionary<QuestRatingType, Quest>();
		}

		public bool Enabled
		{
			get { return SingletonBehaviour<GlobalState>.Instance.Config.quests.enabled; }
		}

		public QuestRestrictionFactory RestrictionFactory { get; private set; }

		public QuestData Data { get; private set; }

		public Dictionary<QuestRatingType, Quest> Quests { get; private set; }

		/// <summary>
		/// Unix time (seconds) at which the running quests end.
		/// </summary>
		public long EndDate { get; set; }
	}
}
