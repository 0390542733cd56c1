using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.MiniJSON;
using State;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The player's saved state. It is read from a JSON file under Application.persistentDataPath
	/// when the game starts and written back whenever one of its parts changes.
	/// </summary>
	public class UserStateService : PersistableStateHandler
	{
		private const string FILE_NAME = "UserState.json";
		private const string MAX_LEVEL = "maxLevel";
		private const string MAX_LEVEL_TYPE = "maxLevelType";
		private const string CURRENT_LEVEL = "currentLevel";
		private const string LEVELS = "levels";
		private const string NORMAL_LOSE_LEVEL = "normalLoseLevel";
		private const string HAS_CONNECTED_FACEBOOK = "hasConnectedFacebook";
		private const string HAS_PAID = "hasPaid";
		private const string LAST_LEVEL_LOST = "lastLevelLost";
		private const string SIDE_CONTENT_LOSE_LEVEL = "sideContentLoseLevel";
		// Side-content levels are numbered -9 to -1.
		private const int FIRST_SIDE_LEVEL = -9;

		public UserStateService()
		{
			Initialize(Load());
		}

		public long maxLevel
		{
			get { return GetValue<long>(MAX_LEVEL, 1L); }
			set
			{
				SetValue<long>(MAX_LEVEL, value, true);
				AddLevels();
			}
		}

		public int maxLevelType
		{
			get { return GetValue<int>(MAX_LEVEL_TYPE, 0); }
			set { SetValue<int>(MAX_LEVEL_TYPE, value, true); }
		}

		/// <summary>
		/// The level the player is at.
		/// </summary>
		public long currentLevel
		{
			get { return GetValue<long>(CURRENT_LEVEL, 1L); }
			set { SetValue<long>(CURRENT_LEVEL, value, true); }
		}

		/// <summary>
		/// Set when a normal level was lost; the win streak takes it (and clears it) when its event surfaces.
		/// </summary>
		public bool normalLoseLevel
		{
			get { return GetValue<bool>(NORMAL_LOSE_LEVEL, false); }
			set { SetValue<bool>(NORMAL_LOSE_LEVEL, value, true); }
		}

		/// <summary>
		/// The last level the player gave up on.
		/// </summary>
		public int lastLevelLost
		{
			get { return GetValue<int>(LAST_LEVEL_LOST, 0); }
			set { SetValue<int>(LAST_LEVEL_LOST, value, true); }
		}

		/// <summary>
		/// Set when the side-content progress must go back to 0 the next time its map opens.
		/// </summary>
		public bool sideContentLoseLevel
		{
			get { return GetValue<bool>(SIDE_CONTENT_LOSE_LEVEL, false); }
			set { SetValue<bool>(SIDE_CONTENT_LOSE_LEVEL, value, true); }
		}

		/// <summary>
		/// The user's record per level number; every level up to maxLevel and every side-content
		/// level has one.
		/// </summary>
		public Dictionary<int, LevelProgress> levels { get; private set; }

		public bool hasConnectedFacebook
		{
			get { return GetValue<bool>(HAS_CONNECTED_FACEBOOK, false); }
			set { SetValue<bool>(HAS_CONNECTED_FACEBOOK, value, true); }
		}

		/// <summary>
		/// How many purchases the player has paid for.
		/// </summary>
		public long hasPaid
		{
			get { return GetValue<long>(HAS_PAID, 0L); }
			set { SetValue<long>(HAS_PAID, value, true); }
		}

		public AdvertisementState advertisement { get; private set; }

		public Purchasables purchasables { get; private set; }

		public PVPState pvp { get; private set; }

		public Collection collection { get; private set; }

		public LiveEvents.State.LiveEventState events { get; private set; }

		/// <summary>
		/// Whether maxLevel lies between the two levels, both included.
		/// </summary>
		public bool IsMaxLevelInRange(int minimumLevel, int maximumLevel)
		{
			return maxLevel >= minimumLevel && maxLevel <= maximumLevel;
		}

		public override void Initialize(IDictionary<string, object> topLevelState)
		{
			base.Initialize(topLevelState);

			levels = new Dictionary<int, LevelProgress>();
			foreach (var key in GetOrCreateStateContainer(LEVELS).Keys.ToList())
			{
				AddLevel(int.Parse(key));
			}
			AddLevels();

			purchasables = BuildStateHandler<Purchasables>(state);
			pvp = BuildStateHandler<PVPState>(state);
			collection = BuildStateHandler<Collection>(state);
			advertisement = BuildStateHandler<AdvertisementState>(state);
			events = BuildStateHandler<LiveEvents.State.LiveEventState>(state);
		}

		protected override void OnStateChanged()
		{
			base.OnStateChanged();
			Save();
		}

		private void AddLevels()
		{
			for (int level = FIRST_SIDE_LEVEL; level <= maxLevel; level++)
			{
				if (level != 0 && !levels.ContainsKey(level))
				{
					AddLevel(level);
				}
			}
		}

		private void AddLevel(int level)
		{
			levels[level] = BuildStateHandlerWithKeyAndCallback<LevelProgress>(level.ToString(), GetOrCreateStateContainer(LEVELS), NotifyListenersCallback);
		}

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
		}

		private static IDictionary<string, object> Load()
		{
			var saved = File.Exists(FilePath) ? Json.Deserialize(File.ReadAllText(FilePath)) as IDictionary<string, object> : null;
			return saved ?? new Dictionary<string, object>();
		}

		private void Save()
		{
			File.WriteAllText(FilePath, Json.Serialize(state));
		}
	}
}
