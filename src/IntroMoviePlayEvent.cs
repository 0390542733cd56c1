using UnityEngine;

public class IntroMoviePlayEvent : GameEvent {
	public IntroMoviePlayEvent(){}
}
