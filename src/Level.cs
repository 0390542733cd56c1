using System.Collections.Generic;
using Model;
using UnityEngine;

/// <summary>
/// The level being played. Its state is static so the parts of the level scene reach it
/// without a reference.
/// </summary>
public class Level : MonoBehaviour
{
	public static LevelState levelState = new LevelState();

	private readonly List<KeyValuePair<LevelModifierType, object>> modifiers = new List<KeyValuePair<LevelModifierType, object>>();

	public IEnumerable<KeyValuePair<LevelModifierType, object>> Modifiers
	{
		get { return modifiers; }
	}

	public void AddModifier(LevelModifierType type, object argument)
	{
		modifiers.Add(new KeyValuePair<LevelModifierType, object>(type, argument));
	}
}
