using UnityEngine;

namespace Sound
{
	/// <summary>
	/// A sound asset: its clip and how often it may play.
	/// </summary>
	public class SoundDefinition : ScriptableObject
	{
		public AudioClip clip;
		public SoundCategory category;
		public float repeatDelay;
		public int maxSimultaneous = 5;
	}
}
