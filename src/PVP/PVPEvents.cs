/*
 * Parameterless game events that signal PVP state changes from the service to UI components.
 */
namespace PVP {
	public class ClaimedFinalRewardEvent : GameEvent {
	}

	public class ClaimedIntermediateRewardEvent : GameEvent {
	}

	public class GroupAssignedEvent : GameEvent {
	}

	public class NewPVPEventAddedEvent : GameEvent {
	}
}
