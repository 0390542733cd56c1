using UnityEngine;

namespace Sound
{
    public sealed class PlaySoundEvent : GameEvent
    {
        public SoundDefinition definition;
        public AudioClip clip;
        public SoundCategory category;
        public float repeatDelay;
        public int maxSimultaneous;

        /// <summary>
        ///     This should only be used by our event service for pooling events.
        /// </summary>
        public PlaySoundEvent()
        {
        }

        /// <summary>
        /// Only definition is assigned; clip, category, repeatDelay and maxSimultaneous keep
        /// whatever the pooled instance last held.
        /// </summary>
        public static void Dispatch(SoundDefinition definition)
        {
            // Use our event pool for sound events.
            var evt = GlobalState.EventService.GetPooledEvent<PlaySoundEvent>();
            evt.definition = definition;
            GlobalState.EventService.DispatchPooled(evt);
        }

        /// <summary>
        /// Pooled events are reused, so every field is overwritten here, including clearing
        /// definition, so a stale definition from an earlier dispatch cannot win over the clip.
        /// </summary>
        public static void Dispatch(AudioClip clip,
            SoundCategory category = SoundCategory.None,
            float repeatDelay = 0,
            int maxSimultaneous = 5)
        {
            // Use our event pool for sound events.
            var evt = GlobalState.EventService.GetPooledEvent<PlaySoundEvent>();
            evt.definition = null;
            evt.clip = clip;
            evt.category = category;
            evt.repeatDelay = repeatDelay;
            evt.maxSimultaneous = maxSimultaneous;
            GlobalState.EventService.DispatchPooled(evt);
        }
    }
}
