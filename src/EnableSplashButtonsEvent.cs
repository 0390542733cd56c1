/*
 * Event with no payload; TimeSpanTracker stops its play-enabled stopwatch on it.
 */
using UnityEngine;

public class EnableSplashButtonsEvent : GameEvent {
	public EnableSplashButtonsEvent(){}
}
