/*
 * Event naming which volume changed, either MUSIC_ID or SOUND_ID, with the new value kept as a
 * string.
 */
namespace Analytics.Events {

	public class VolumeChangedEvent : GameEvent {

	  	public const string MUSIC_ID = "game_music";
	  	public const string SOUND_ID = "game_sound";

	  	public readonly string id;
    	public readonly string value;
    	
    	public VolumeChangedEvent( string id, string value ) {
	  		this.id = id;
	  		this.value = value;
    	}

	}

}
