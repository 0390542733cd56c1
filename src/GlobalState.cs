/*
 * Gives the rest of the game static access to its services. Awake creates each service once, in
 * the instance that passes the singleton check. Most are read through GlobalState properties, and
 * several live only in the Services registry. Awake then starts the backend connection as a
 * coroutine, and each frame Update runs pending initialization, per-frame updates and the Escape
 * key check.
 */
using System;
using System.Collections;
using GameConfig;
using Service;
using UnityEngine;

/// <summary>
/// The game's start object: it creates the services, loads the config and connects to the backend,
/// then sends GSInitializedEvent. It survives scene loads; a second one destroys itself.
/// </summary>
public class GlobalState : Util.SingletonBehaviour<GlobalState>
{
	public static EventService EventService { get; private set; }

	public static SceneService SceneService { get; private set; }

	public static InitializerService InitializerService { get; private set; }

	public static UpdateService UpdateService { get; private set; }

	public static AssetService AssetService { get; private set; }

	public static BlockadeService Blockade { get; private set; }

	public static TransformService TransformService { get; private set; }

	public static UI.Popup.PopupService PopupService { get; private set; }

	public static Localization.TranslationService TranslationService { get; private set; }

	public static Sound.SoundService SoundService { get; private set; }
	public static UserStateService User { get; private set; }

	public static CollectablesService Collectables { get; private set; }

	public static RewardService RewardService { get; private set; }

	public static TutorialService TutorialService { get; private set; }

	public static Questing.QuestService QuestService { get; private set; }

	/// <summary>
	/// Looked up in the Services registry on every read, rather than stored in Awake like the
	/// properties above.
	/// </summary>
	public static InboxService InboxService
	{
		get { return Instance.Services.Get<InboxService>(); }
	}
	public static PVPService PVPService { get; private set; }

	public static LiveEventService LiveEventService { get; private set; }

	public static AnalyticsService AnalyticsService { get; private set; }

	public Config Config { get; private set; }

	public Services Services { get; private set; }

	/// <summary>
	/// Creates a new logger on each call, named by the type's short name without its namespace.
	/// </summary>
	public static gs.log.Logger GetLogger(Type type)
	{
		return new gs.log.Logger(type.Name);
	}

	public Coroutine RunCoroutine(IEnumerator routine)
	{
		return StartCoroutine(routine);
	}

	protected override void Awake()
	{
		base.Awake();
		// A duplicate returns here before creating anything, so the first instance's static
		// services are never replaced.
		if (Instance != this)
		{
			return;
		}

		EventService = new EventService();
		SceneService = new SceneService();
		InitializerService = new InitializerService();
		UpdateService = new UpdateService();
		AssetService = new AssetService();
		Blockade = new BlockadeService();
		TransformService = new TransformService();
		PopupService = new UI.Popup.PopupService();
		TranslationService = new Localization.TranslationService();
		SoundService = new Sound.SoundService(gameObject);
		User = new UserStateService();
		Collectables = new CollectablesService();
		RewardService = new RewardService();
		TutorialService = new TutorialService();
		PVPService = new PVP.PVPEventHandler();
		AnalyticsService = new AnalyticsService();
		Services = new Services();
		// TransformService is both a static property and a Services entry, and it is the same
		// object either way.
		Services.SetInstance(TransformService);
		Services.SetInstance(new FBService());
		Services.SetInstance(new FBFriendService());
		Services.SetInstance(new StoreService());
		Services.SetInstance(new Advertisements.AdvertisementService());
		// Config is null until this line; QuestService, the rotation listener and the live event
		// tracker are created after it.
		Config = Config.Load();
		QuestService = new Questing.QuestService();
		gameObject.AddComponent<DeviceOrientation.DeviceRotationListener>();
		LiveEventService = new LiveEvents.LiveEventTracker();

		// Awake returns before the backend is connected; GSInitializedEvent goes out later, from
		// the coroutine.
		RunCoroutine(ConnectBackend());
	}

	private IEnumerator ConnectBackend()
	{
		yield return gs.GS.Init();
		EventService.Dispatch(new GSInitializedEvent());
	}

	private void Update()
	{
		// Only the kept instance drives the services, so a duplicate that is still alive does
		// nothing here.
		if (Instance == this)
		{
			// Pending initializations run first, before this frame's update callbacks.
			InitializerService.InitializePending();
			UpdateService.OnUpdate();
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// A press while a popup shows is for that popup.
				EventService.Dispatch(new Android.AndroidBackButtonEvent { quitLevel = PopupService.Current == null });
			}
		}
	}

	private void OnApplicationPause(bool paused)
	{
		// Pause and resume are forwarded only by the kept instance.
		if (Instance == this)
		{
			EventService.Dispatch(new ApplicationPausedEvent(paused));
		}
	}
}
