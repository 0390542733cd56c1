/*
 * Attaches a prefab, loaded from the asset path held in the modifier's data string, as a child of
 * the bubble's game object.
 */
using Model;
using UnityEngine;

namespace Modifiers
{
    [BubbleModifier( BubbleModifierType.Bees )]
    public class BeesModifier : EditorBubbleModifier
    {
        public override BubbleModifierType ModifierType
        {
            get
            {
                return BubbleModifierType.Bees;
            }
        }

        protected override void ModifyGameObject( GameObject target, BubbleData.ModifierData data, BubbleData bubbleData )
        {
            CreateInstance( target, data );
        }

        private void CreateInstance( GameObject parent, BubbleData.ModifierData data )
        {
            var beesModifierResource = GlobalState.AssetService.LoadAsset<GameObject>( data.data );
            var instance = Instantiate( beesModifierResource );

            instance.name = "Bees Modifier";
            
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // bubble instead of preserving its world placement.
            instance.transform.SetParent( parent.transform, false );
        }
    }
}
