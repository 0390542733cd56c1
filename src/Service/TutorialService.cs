using FTUE;
using Newtonsoft.Json;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The game's tutorials, from the TutorialConfig data file. TutorialActive follows the
	/// TutorialActiveEvents; ActiveID names the tutorial being shown.
	/// </summary>
	public class TutorialService
	{
		private readonly TutorialConfig config;

		public TutorialService()
		{
			config = JsonConvert.DeserializeObject<TutorialConfig>(Resources.Load<TextAsset>("TutorialConfig").text);
			GlobalState.EventService.Persistent.AddEventHandler<TutorialActiveEvent>(OnTutorialActive);
		}

		/// <summary>
		/// Whether a tutorial is running now.
		/// </summary>
		public bool TutorialActive { get; set; }

		public string ActiveID { get; set; }

		/// <summary>
		/// The step of the active tutorial; 0 while none is active.
		/// </summary>
		public int TutorialStep
		{
			get
			{
				TutorialConfig.TutorialData tutorial = config.tutorials.Find(data => data.id == ActiveID);
				return tutorial != null ? tutorial.step : 0;
			}
		}

		/// <summary>
		/// The map tutorial for the level, compared the way the tutorial says; null when none.
		/// </summary>
		public TutorialConfig.TutorialData ExistsTutorialInMap(long level)
		{
			return config.tutorials.Find(data => data.inMap &&
				(data.levelComparer == ComparerType.Equals ? level == data.level : level >= data.level));
		}

		private void OnTutorialActive(TutorialActiveEvent gameEvent)
		{
			TutorialActive = gameEvent.active;
		}
	}
}
