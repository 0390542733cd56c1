/*
 * Checks the sound service through the test host. Each test dispatches sound or music events, or
 * drives UI components, then reads back the clips recorded on the shared SoundSource or
 * MusicSource. Clip builds a bare AudioClip, and the assertions and the simultaneous-play cap rely
 * on its name and length. PlayerLoop.Step and Run advance frames so that component setup, repeat
 * delays and clip lengths take effect.
 */
using System.Linq;
using Sound;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SoundTests : GameTest
	{
		private static AudioSource Sounds
		{
			get { return GlobalState.SoundService.SoundSource; }
		}

		/// <summary>
		/// Length defaults to 0. Only the cap test passes 1 second, so those clips count as still
		/// playing until enough frames have run.
		/// </summary>
		private static AudioClip Clip(string name, float length = 0)
		{
			return new AudioClip { name = name, length = length };
		}

		[Fact]
		public void PlaySoundEventPlaysADefinitionOrAClip()
		{
			PlaySoundEvent.Dispatch(GlobalState.AssetService.LoadAsset<SoundDefinition>("UIClick"));
			// The pooled event held a definition before; the clip must win now.
			PlaySoundEvent.Dispatch(Clip("pop"));

			Assert.Equal(new[] { "UIClick", "pop" }, Sounds.Played.Select(clip => clip.name));
		}

		[Fact]
		public void PlayMusicEventSwitchesTheMusic()
		{
			GlobalState.EventService.Dispatch(new PlayMusicEvent(Clip("map"), true));
			var level = ScriptableObject.CreateInstance<MusicDefinition>();
			level.clip = Clip("level");
			level.loop = false;
			GlobalState.EventService.Dispatch(new PlayMusicEvent(level));

			AudioSource music = GlobalState.SoundService.MusicSource;
			Assert.Equal(new[] { "map", "level" }, music.Played.Select(clip => clip.name));
			Assert.Same(level.clip, music.clip);
			Assert.False(music.loop);
			Assert.True(music.isPlaying);
		}

		[Fact]
		public void UISoundEnablerMakesEveryButtonAndToggleClick()
		{
			var root = new GameObject("Menu");
			var button = new GameObject("Button").AddComponent<Button>();
			button.transform.SetParent(root.transform);
			var toggle = new GameObject("Toggle").AddComponent<Toggle>();
			toggle.transform.SetParent(root.transform);
			// The toggle stays inactive, yet the assertion expects its click too, so the enabler
			// must reach inactive children.
			toggle.gameObject.SetActive(false);
			root.AddComponent<UISoundEnabler>();
			PlayerLoop.Step();

			button.onClick.Invoke();
			PlayerLoop.Step();
			toggle.isOn = true;

			Assert.Equal(new[] { "UIClick", "UIClick" }, Sounds.Played.Select(clip => clip.name));
		}

		[Fact]
		public void RepeatDelayAndCapCountPerCategoryOrClip()
		{
			// Within the repeat delay no sound of the category plays again, whatever its clip.
			PlaySoundEvent.Dispatch(Clip("a"), SoundCategory.Game, 0.5f);
			PlaySoundEvent.Dispatch(Clip("b"), SoundCategory.Game, 0.5f);
			// Twenty frames must span more than the 0.5 delay, since "c" is then expected to play.
			PlayerLoop.Run(20);
			PlaySoundEvent.Dispatch(Clip("c"), SoundCategory.Game, 0.5f);
			Assert.Equal(new[] { "a", "c" }, Sounds.Played.Select(clip => clip.name));

			// Without a category the cap counts one clip while it is still playing.
			Sounds.Played.Clear();
			AudioClip pop = Clip("pop", 1f);
			for (int i = 0; i < 3; i++)
			{
				PlaySoundEvent.Dispatch(pop, maxSimultaneous: 2);
			}
			// A different clip starts its own count, so it plays even though three pops were
			// dispatched.
			PlaySoundEvent.Dispatch(Clip("other"), maxSimultaneous: 2);
			Assert.Equal(new[] { "pop", "pop", "other" }, Sounds.Played.Select(clip => clip.name));
			// After 40 frames the 1-second pops have ended and the count is below 2 again. The
			// fourth pop plays, giving 3 in all.
			PlayerLoop.Run(40);
			PlaySoundEvent.Dispatch(pop, maxSimultaneous: 2);
			Assert.Equal(3, Sounds.Played.Count(clip => clip == pop));
		}
	}
}
