/*
 * Carries a music request as a game event, either a MusicDefinition or a raw clip with a loop
 * flag.
 */
using UnityEngine;

namespace Sound
{
    public sealed class PlayMusicEvent : GameEvent
    {
        public MusicDefinition definition;
        public AudioClip clip;
        public bool loop;

        public PlayMusicEvent(AudioClip clip, bool loop)
        {
            this.clip = clip;
            this.loop = loop;
        }

        /// <summary>
        /// Sets only definition, so clip stays null and loop stays false.
        /// </summary>
        public PlayMusicEvent(MusicDefinition definition)
        {

            this.definition = definition;
        }
    }
}
