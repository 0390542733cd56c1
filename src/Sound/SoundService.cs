using System.Collections.Generic;
using UnityEngine;

namespace Sound
{
	/// <summary>
	/// Plays the sounds and music the game dispatches, on two audio sources of the GlobalState
	/// object. A sound is skipped while its repeat delay since the last one has not passed, or when
	/// its cap of sounds is still playing; both count per category, or per clip for None.
	/// </summary>
	public class SoundService
	{
		private readonly Dictionary<object, float> lastStarts = new Dictionary<object, float>();
		private readonly Dictionary<object, List<float>> playingUntil = new Dictionary<object, List<float>>();

		public SoundService(GameObject owner)
		{
			SoundSource = owner.AddComponent<AudioSource>();
			MusicSource = owner.AddComponent<AudioSource>();
			GlobalState.EventService.Persistent.AddEventHandler<PlaySoundEvent>(OnPlaySound);
			GlobalState.EventService.Persistent.AddEventHandler<PlayMusicEvent>(OnPlayMusic);
		}

		public AudioSource SoundSource { get; private set; }

		public AudioSource MusicSource { get; private set; }

		private void OnPlaySound(PlaySoundEvent evt)
		{
			// A definition brings its own clip and limits; the event's fields are for a bare clip.
			SoundDefinition definition = evt.definition;
			AudioClip clip = definition != null ? definition.clip : evt.clip;
			SoundCategory category = definition != null ? definition.category : evt.category;
			float repeatDelay = definition != null ? definition.repeatDelay : evt.repeatDelay;
			int maxSimultaneous = definition != null ? definition.maxSimultaneous : evt.maxSimultaneous;
			if (clip == null)
			{
				return;
			}

			object key = category == SoundCategory.None ? (object)clip : category;
			float lastStart;
			if (lastStarts.TryGetValue(key, out lastStart) && Time.time < lastStart + repeatDelay)
			{
				return;
			}

			List<float> ends;
			if (!playingUntil.TryGetValue(key, out ends))
			{
				ends = new List<float>();
				playingUntil.Add(key, ends);
			}
			ends.RemoveAll(end => end < Time.time);
			if (ends.Count >= maxSimultaneous)
			{
				return;
			}

			lastStarts[key] = Time.time;
			ends.Add(Time.time + clip.length);
			SoundSource.PlayOneShot(clip);
		}

		private void OnPlayMusic(PlayMusicEvent evt)
		{
			MusicSource.Stop();
			MusicSource.clip = evt.definition != null ? evt.definition.clip : evt.clip;
			MusicSource.loop = evt.definition != null ? evt.definition.loop : evt.loop;
			MusicSource.Play();
		}
	}
}
