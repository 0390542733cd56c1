/*
 * Tests bubble modifiers. It looks up definitions in the loaded BubbleModifierList, and it creates
 * each modifier by its enum value through BubbleModifier.Create. It checks what ApplyToBubbleData
 * followed by ApplyToGameObject does to the bubble data, to the shared ModifierConfiguration
 * counts and to the GameObject. The editor path, ApplyToEditorObject, is checked separately and
 * uses no configuration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Model;
using Modifiers;
using Ropes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class InLevelModifierTests : GameTest
	{
		/// <summary>
		/// A minimal ITurnCounter that keeps the last count it is given, so a test can read what
		/// the TurnCounter modifier set.
		/// </summary>
		public class TurnCounter : MonoBehaviour, ITurnCounter
		{
			public int turns;

			public void SetTurnCount(int count)
			{
				turns = count;
			}
		}

		/// <summary>
		/// Builds the entry a bubble carries for one modifier: its type plus its data string.
		/// </summary>
		private static BubbleData.ModifierData Data(BubbleModifierType type, string data)
		{
			return new BubbleData.ModifierData { type = type, data = data };
		}

		[Fact]
		public void ModifierListFindsDefinitionByTypeAndExactData()
		{
			var list = GlobalState.AssetService.LoadAsset<BubbleModifierList>("Modifiers/BubbleModifierList");

			// Data is matched as an exact string, so "01" does not find the "1" shell. A type and
			// data pair with no definition returns null rather than throwing.
			Assert.Equal("1", list.GetDefinitionFromTypeAndData(BubbleModifierType.Shell, "1").Data);
			Assert.Equal(BubbleModifierType.TurnCounter, list.GetDefinitionFromTypeAndData(BubbleModifierType.TurnCounter, "20").Type);
			Assert.Null(list.GetDefinitionFromTypeAndData(BubbleModifierType.Shell, "01"));
			Assert.Null(list.GetDefinitionFromTypeAndData(BubbleModifierType.Bees, "0"));
		}

		[Fact]
		public void ModifiersRegisteredByAttributeChangeTheBubbleInGame()
		{
			var target = new GameObject("Bubble");
			new GameObject("Sprite").AddComponent<SpriteRenderer>().transform.SetParent(target.transform);
			var counter = target.AddComponent<TurnCounter>();
			var config = new ModifierConfiguration();
			config.Counts[BubbleType.Blue] = 3;
			var bubbleData = new BubbleData { Type = BubbleType.Blue };

			// All five modifiers share one config and one bubbleData, and each applies its data
			// before touching the GameObject. Once the Ladybug modifier changes the type, Blue's
			// count is expected to fall from 3 to 2.
			foreach (var data in new[] { Data(BubbleModifierType.Bees, "Modifiers/Bees"), Data(BubbleModifierType.Ladybug, "Modifiers/LadyBug"),
				Data(BubbleModifierType.RopeStopper, ""), Data(BubbleModifierType.Shell, "0"), Data(BubbleModifierType.TurnCounter, "7") })
			{
				BubbleModifier modifier = BubbleModifier.Create(data.type);
				Assert.Equal(data.type, modifier.ModifierType);
				modifier.Configuration = config;
				modifier.ApplyToBubbleData(bubbleData, data);
				modifier.ApplyToGameObject(target, data, bubbleData);
			}
			// One step lets the children the modifiers spawned run their startup before the
			// checks.
			PlayerLoop.Step();

			Assert.Equal(BubbleType.Ladybug, bubbleData.Type);
			Assert.Equal(2, config.Counts[BubbleType.Blue]);
			// The original Sprite child is gone. Bees and LadyBug add named children, while
			// RopeStopper is added to the bubble itself. Shell data "0" gives an Open initial
			// state, and the counter receives 7.
			Assert.Null(target.transform.Find("Sprite"));
			Assert.NotNull(target.transform.Find("Bees Modifier"));
			Assert.NotNull(target.transform.Find("LadyBug Modifier"));
			Assert.NotNull(target.GetComponent<RopeStopper>());
			Assert.Equal(ShellState.Open, target.transform.Find("Shell Modifier").GetComponent<ShellEventHandler>().initialState);
			Assert.Equal(7, counter.turns);
			// TurnCounter's default value is "20". Create returns null for Random.
			Assert.Equal("20", BubbleModifier.Create(BubbleModifierType.TurnCounter).DefaultValue);
			Assert.Null(BubbleModifier.Create(BubbleModifierType.Random));
		}

		[Fact]
		public void RandomColorCycleTurnsBubbleIntoDiceWithItsColourAndList()
		{
			// Red starts at a count of 2, and Dice holds two colour lists at indexes 0 and 1.
			var config = new ModifierConfiguration();
			config.Counts[BubbleType.Red] = 2;
			config.Dice.Add(new List<BubbleColor> { BubbleColor.Blue });
			config.Dice.Add(new List<BubbleColor> { BubbleColor.Green, BubbleColor.Pink });
			var bubbleData = new BubbleData { Type = BubbleType.Red };
			var data = Data(BubbleModifierType.RandomColorCycle, "1");
			var target = new GameObject("Dice");
			var changer = target.AddComponent<RandomOnHitColorChanger>();
			var model = new Bubble(target, BubbleType.Dice);

			BubbleModifier modifier = BubbleModifier.Create(BubbleModifierType.RandomColorCycle);
			modifier.Configuration = config;
			modifier.ApplyToBubbleData(bubbleData, data);
			modifier.ApplyToGameObject(target, data, bubbleData);

			// The data string is rewritten in place to the index plus the bubble's former colour,
			// so "1" becomes "1,Red". Red's count falls from 2 to 1, and Dice gains 1.
			Assert.Equal("1,Red", data.data);
			Assert.Equal(BubbleType.Dice, bubbleData.Type);
			Assert.Equal(1, config.Counts[BubbleType.Red]);
			Assert.Equal(1, config.Counts[BubbleType.Dice]);
			Assert.Equal(BubbleColor.Red, model.Color);
			// The changer's private colors field is the very list at config.Dice[1], picked by the
			// index 1 in the data.
			Assert.Same(config.Dice[1], typeof(RandomOnHitColorChanger).GetField("colors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(changer));

			// A colour the cycle does not know has no name to keep.
			Assert.Throws<KeyNotFoundException>(() => modifier.ApplyToBubbleData(new BubbleData { Type = BubbleType.Colorless }, Data(BubbleModifierType.RandomColorCycle, "0")));
		}

		[Fact]
		public void EditorShowsModifierSpritesAndTexts()
		{
			var target = new GameObject("EditorBubble");
			var bubbleData = new BubbleData { Type = BubbleType.Yellow, modifiers = new List<BubbleData.ModifierData>() };

			// In the editor, RandomColorCycle shows "D" plus its index and a sprite named after
			// the bubble's colour, and BossStartPosition adds its own sprite.
			BubbleModifier.Create(BubbleModifierType.RandomColorCycle).ApplyToEditorObject(target, Data(BubbleModifierType.RandomColorCycle, "0"), bubbleData);
			BubbleModifier.Create(BubbleModifierType.BossStartPosition).ApplyToEditorObject(target, Data(BubbleModifierType.BossStartPosition, ""), bubbleData);
			BubbleModifier turns = BubbleModifier.Create(BubbleModifierType.TurnCounter);
			turns.ApplyToEditorObject(target, Data(BubbleModifierType.TurnCounter, "5"), bubbleData);
			// Applying TurnCounter twice leaves a single text reading 6, so the second call
			// replaces the first one's text instead of adding another.
			turns.ApplyToEditorObject(target, Data(BubbleModifierType.TurnCounter, "6"), bubbleData);

			Text[] texts = target.GetComponentsInChildren<Text>();
			Assert.Equal(new[] { "D1", "6" }, texts.Select(t => t.text));
			Assert.Equal(new[] { "Yellow", "Boss Start Position Modifier" }, target.GetComponentsInChildren<Image>().Select(i => i.sprite.name));
		}
	}
}
