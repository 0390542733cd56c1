using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Modifiers
{
	/// <summary>
	/// Changes a bubble by one of its modifiers: its data when the level is built, its object in
	/// the game, and its view in the level editor. Each subclass is found by its
	/// [BubbleModifier] type.
	/// </summary>
	public abstract class BubbleModifier : ScriptableObject
	{
		private const string TEXT_NAME = "Modifier Text";
		private const string BUBBLE_TEXT_NAME = "Bubble Text";
		private const string EDITOR_SPRITE_NAME = "Modifier Sprite";

		private static Dictionary<BubbleModifierType, Type> registered;

		public abstract BubbleModifierType ModifierType { get; }

		public virtual string DefaultValue
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// The bubble counts and dice colour lists of the puzzle being built.
		/// </summary>
		public ModifierConfiguration Configuration { get; set; }

		public static BubbleModifier Create(BubbleModifierType type)
		{
			registered = registered ?? typeof(BubbleModifier).Assembly.GetTypes()
				.Where(t => typeof(BubbleModifier).IsAssignableFrom(t) && t.GetCustomAttribute<BubbleModifierAttribute>() != null)
				.ToDictionary(t => t.GetCustomAttribute<BubbleModifierAttribute>().ModifierType);

			Type modifierType;
			return registered.TryGetValue(type, out modifierType) ? (BubbleModifier)CreateInstance(modifierType) : null;
		}

		public void ApplyToBubbleData(BubbleData bubbleData, BubbleData.ModifierData data)
		{
			ModifyBubbleData(bubbleData, data);
		}

		public void ApplyToGameObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData)
		{
			ModifyGameObject(target, data, bubbleData);
		}

		public void ApplyToEditorObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData)
		{
			ModifyEditorObject(target, data, bubbleData);
		}

		protected abstract void ModifyBubbleData(BubbleData bubbleData, BubbleData.ModifierData data);

		protected abstract void ModifyGameObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData);

		protected abstract void ModifyEditorObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData);

		/// <summary>
		/// Adds one more label to the bubble.
		/// </summary>
		protected void AddTextToBubble(GameObject target, string text)
		{
			CreateText(target, TEXT_NAME, text);
		}

		/// <summary>
		/// Sets the bubble's own label, made on first use.
		/// </summary>
		protected void SetBubbleText(GameObject target, string text)
		{
			Transform bubbleText = target.transform.Find(BUBBLE_TEXT_NAME);

			if (bubbleText == null)
			{
				CreateText(target, BUBBLE_TEXT_NAME, text);
			}
			else
			{
				bubbleText.GetComponent<Text>().text = text;
			}
		}

		private static void CreateText(GameObject target, string name, string text)
		{
			var textObject = new GameObject(name);
			textObject.transform.SetParent(target.transform, false);
			textObject.AddComponent<Text>().text = text;
		}

		protected void SetEditorSprite(GameObject target, Sprite sprite, bool nativeSize)
		{
			var spriteObject = new GameObject(EDITOR_SPRITE_NAME);
			spriteObject.transform.SetParent(target.transform, false);
			var image = spriteObject.AddComponent<Image>();
			image.sprite = sprite;

			if (nativeSize)
			{
				image.SetNativeSize();
			}
		}
	}
}
