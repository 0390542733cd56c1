/*
 * Holds the game's settings as one object deserialized from JSON, with each field filled from the
 * JSON key that matches its name; GlobalState loads it once in Awake.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace GameConfig
{
	/// <summary>
	/// The game's settings, read from the Config data file in Resources.
	/// </summary>
	public class Config
	{
		public AbTestConfig abtest;

		public BubblesConfig bubbles;

		public ImpactEffectConfig impactEffect;
		public bool development;

		public QuestsConfig quests;
		public StoreConfig stores;
		public SocialConfig social;
		public FBDataConfig fbData;
		public AdminGiftConfig adminGift;
		public AdvertisementConfig advertisements;
		public PurchasablesConfig purchasables;

		public LevelConfig level;

		public LiveEventConfig liveEvent;

		public LiveEvents.Model.LiveEventData liveEventData;

		public static Config Load()
		{
			// This throws if no Config text asset exists; a section missing from the JSON leaves
			// its field null.
			return JsonConvert.DeserializeObject<Config>(Resources.Load<TextAsset>("Config").text);
		}
	}
}
