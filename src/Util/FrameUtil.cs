/*
 * Defers an action by wrapping it in a coroutine started through GlobalState.Instance. The
 * coroutine yields one wait object and then calls the action: end of frame, null for the next
 * frame, or a timed wait. AfterFrames instead yields once per frame for the given count.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Util
{
	/// <summary>
	/// Runs an action later, on GlobalState's coroutines.
	/// </summary>
	public static class FrameUtil
	{
		public static void AtEndOfFrame(Action action)
		{
			GlobalState.Instance.RunCoroutine(After(new WaitForEndOfFrame(), action));
		}

		public static void OnNextFrame(Action action)
		{
			GlobalState.Instance.RunCoroutine(After(null, action));
		}

		public static void AfterDelay(float seconds, Action action)
		{
			GlobalState.Instance.RunCoroutine(After(new WaitForSeconds(seconds), action));
		}

		public static void AfterFrames(int frames, Action action)
		{
			GlobalState.Instance.RunCoroutine(AfterFramesRoutine(frames, action));
		}

		private static IEnumerator After(object wait, Action action)
		{
			yield return wait;
			action();
		}

		private static IEnumerator AfterFramesRoutine(int frames, Action action)
		{
			// With frames 0 or below the loop yields nothing before the action, while 2 waits two
			// frames.
			for (int i = 0; i < frames; i++)
			{
				yield return null;
			}
			action();
		}
	}
}
