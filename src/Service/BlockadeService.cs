/*
 * The blocked kinds are the OR of every held blockade's flags. Add and Remove compare that union
 * before and after the list changes to find the kinds that just became blocked or free. Each
 * changed kind then dispatches one event from the static table: index 0 for Blocked, 1 for
 * Unblocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Registry;

namespace Service
{
	/// <summary>
	/// Holds the blockades in force. A kind is blocked while any held blockade names it; the
	/// kind's Blocked event goes out when the first one arrives and its Unblocked event when the
	/// last one leaves.
	/// </summary>
	public class BlockadeService
	{
		/// <summary>
		/// Each pair lists the Blocked factory first, then Unblocked. A kind missing here changes
		/// state without any event.
		/// </summary>
		private static readonly Dictionary<BlockadeType, Func<GameEvent>[]> events = new Dictionary<BlockadeType, Func<GameEvent>[]>
		{
			{ BlockadeType.Popups, new Func<GameEvent>[] { () => new BlockadeEvent.PopupsBlocked(), () => new BlockadeEvent.PopupsUnblocked() } },
			{ BlockadeType.PopupInput, new Func<GameEvent>[] { () => new BlockadeEvent.PopupInputBlocked(), () => new BlockadeEvent.PopupInputUnblocked() } },
			{ BlockadeType.SceneChange, new Func<GameEvent>[] { () => new BlockadeEvent.SceneChangeBlocked(), () => new BlockadeEvent.SceneChangeUnblocked() } },
			{ BlockadeType.Input, new Func<GameEvent>[] { () => new BlockadeEvent.InputBlocked(), () => new BlockadeEvent.InputUnblocked() } },
			{ BlockadeType.Reactions, new Func<GameEvent>[] { () => new BlockadeEvent.ReactionsBlocked(), () => new BlockadeEvent.ReactionsUnblocked() } },
			{ BlockadeType.BossActions, new Func<GameEvent>[] { () => new BlockadeEvent.BossActionsBlocked(), () => new BlockadeEvent.BossActionsUnblocked() } },
			{ BlockadeType.CameraPan, new Func<GameEvent>[] { () => new BlockadeEvent.CameraPanBlocked(), () => new BlockadeEvent.CameraPanUnblocked() } },
			{ BlockadeType.EndOfRound, new Func<GameEvent>[] { () => new BlockadeEvent.EndOfRoundBlocked(), () => new BlockadeEvent.EndOfRoundUnblocked() } },
			{ BlockadeType.ShotModifiers, new Func<GameEvent>[] { () => new BlockadeEvent.ShotModifiersBlocked(), () => new BlockadeEvent.ShotModifiersUnblocked() } }
		};

		private readonly List<Blockade> blockades = new List<Blockade>();

		public bool InputBlocked
		{
			get { return IsBlocked(BlockadeType.Input); }
		}

		public bool PopupInputBlocked
		{
			get { return IsBlocked(BlockadeType.PopupInput); }
		}

		public bool IsBlocked(BlockadeType type)
		{
			// A blockade matches when it shares any bit with type, so a combined type counts as
			// blocked if any one of its kinds is.
			return blockades.Any(blockade => (blockade.BlockadeType & type) != 0);
		}

		public void Add(Blockade blockade)
		{
			BlockadeType before = Blocked();
			blockades.Add(blockade);
			// The mask keeps only newly set bits. Example: before = Input, after = Input |
			// Reactions, so only ReactionsBlocked is sent.
			Announce(Blocked() & ~before, 0);
		}

		public void Remove(Blockade blockade)
		{
			BlockadeType before = Blocked();
			// List.Remove drops only the first equal entry, so a blockade added twice stays in
			// force until it is removed twice.
			blockades.Remove(blockade);
			// This keeps the bits no remaining blockade still holds, so a kind still held by
			// another blockade sends no Unblocked event.
			Announce(before & ~Blocked(), 1);
		}

		private BlockadeType Blocked()
		{
			return blockades.Aggregate(BlockadeType.None, (all, blockade) => all | blockade.BlockadeType);
		}

		private static void Announce(BlockadeType changed, int which)
		{
			foreach (var pair in events)
			{
				if ((changed & pair.Key) != 0)
				{
					GlobalState.EventService.Dispatch(pair.Value[which]());
				}
			}
		}
	}
}
