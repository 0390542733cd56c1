/*
 * Bit flags let one blockade block several kinds, e.g. Input | Reactions = 8 | 16 = 24.
 */
using System;

namespace Registry
{
	[Flags]
	public enum BlockadeType
	{
		None = 0,
		Popups = 1 << 0,
		PopupInput = 1 << 1,
		SceneChange = 1 << 2,
		Input = 1 << 3,
		Reactions = 1 << 4,
		BossActions = 1 << 5,
		CameraPan = 1 << 6,
		EndOfRound = 1 << 7,
		ShotModifiers = 1 << 8
	}
}
