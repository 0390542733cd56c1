/*
 * Serializable display strings for an event's complete, fail, progress, reward, header and
 * multiple-reward texts.
 */
using System;

namespace LiveEvents.Model
{
	[Serializable]
	public sealed class TranslationData
	{
		public string complete;
		public string fail;
		public string progress;
		public string reward;
		public string header;
		public string multipleReward;
	}
}
