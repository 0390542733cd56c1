/*
 * A modifier that changes neither the bubble's data nor its game object. In the editor it adds a
 * child image loaded from "Textures/Modifiers/" plus SpriteName, which defaults to the type and "
 * Modifier", e.g. "Shell Modifier". Subclasses set useNativeSize to give the image its sprite's
 * size.
 */
using Model;
using UnityEngine;

namespace Modifiers
{
	/// <summary>
	/// A modifier the level editor shows with its own sprite, named SpriteName.
	/// </summary>
	public abstract class EditorBubbleModifier : BubbleModifier
	{
		private const string SPRITE_PATH = "Textures/Modifiers/";

		protected bool useNativeSize;

		public virtual string SpriteName
		{
			get { return ModifierType + " Modifier"; }
		}

		protected override void ModifyBubbleData(BubbleData bubbleData, BubbleData.ModifierData data)
		{
		}

		protected override void ModifyGameObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData)
		{
		}

		protected override void ModifyEditorObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData)
		{
			SetEditorSprite(target, GlobalState.AssetService.LoadAsset<Sprite>(SPRITE_PATH + SpriteName), useNativeSize);
		}
	}
}
