namespace UI.Popup
{
	/// <summary>
	/// Which popup to show; the popup's prefab is "Popups/&lt;type&gt;". None means no popup.
	/// </summary>
	public enum PopupType
	{
		None,
		LiveEvent,
		Reward,
		PreLevel,
		Generic,
		GenericLoading,
		Debug,
		DebugLevel,
		DebugPVP,
		FBConnect,
		FBLoggingIn,
		FBReconnect,
		Mail,
		NoMail,
		OutOfHearts,
		PurchaseHearts,
		QuitLevel,
		Quests,
		WebView,
		WinLevel,
		PVPIntro,
		PVPLeaderboard,
		PVPMatchingPlayers,
		PVPRewardsTable,
		LevelUpChallengeRewardClaim,
		LevelUpChallengeRewardClaimed,
		LevelUpChallengeRewardDetail,
		Settings,
		OutOfMoves,
		ActivateBooster
	}
}
