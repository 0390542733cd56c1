using UnityEngine;

namespace Sound
{
	/// <summary>
	/// A music asset: its clip and whether it loops.
	/// </summary>
	public class MusicDefinition : ScriptableObject
	{
		public AudioClip clip;
		public bool loop = true;
	}
}
