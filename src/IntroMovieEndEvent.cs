using UnityEngine;

public class IntroMovieEndEvent : GameEvent {
	public IntroMovieEndEvent(){}
}
