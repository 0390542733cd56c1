using System;
using System.Collections.Generic;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// The player's PVP event: the event, the group and its ranking, the rewards and the portraits.
	/// </summary>
	public interface PVPService
	{
		bool Enabled { get; }

		bool NewlyEnrolled { get; set; }

		long TimeRemaining { get; }

		List<PVP.User> Positions { get; }

		PVP.User User { get; }

		PVP.Event Event { get; }

		Dictionary<string, PVP.Event> Events { get; }

		PVP.Group Group { get; }

		bool HasIntermediateRewards { get; }

		bool Claimed { get; set; }

		void ClaimFinalReward(Action<bool> claimed);

		Sprite GetPVPPortrait(PVP.User user);
	}
}
