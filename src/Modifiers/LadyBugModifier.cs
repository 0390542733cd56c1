/*
 * Turns a bubble into a ladybug: its type becomes Ladybug, its sprite object is destroyed and a
 * prefab named by the data string is attached in its place, while the bubble-data step lowers the
 * configured count for the bubble's type.
 */
using Model;
using UnityEngine;

namespace Modifiers
{
    [BubbleModifier( BubbleModifierType.Ladybug )]
    public class LadyBugModifier : EditorBubbleModifier
    {
        public override BubbleModifierType ModifierType
        {
            get
            {
                return BubbleModifierType.Ladybug;
            }
        }

        protected override void ModifyGameObject( GameObject target, BubbleData.ModifierData data, BubbleData bubbleData )
        {
            bubbleData.Type = BubbleType.Ladybug;

            // GetComponentInChildren also searches the target itself, so the first SpriteRenderer
            // found there or below has its game object destroyed.
            Destroy( target.GetComponentInChildren<SpriteRenderer>().gameObject );

            CreateInstance( target, data );
        }

        protected override void ModifyBubbleData( BubbleData bubbleData, BubbleData.ModifierData data )
        {
            // Uses whatever type the bubble has when this runs; unlike the random colour modifier,
            // no count is added back for Ladybug.
            Configuration.Counts[bubbleData.Type]--;
        }

        protected override void ModifyEditorObject( GameObject target, BubbleData.ModifierData data, BubbleData bubbleData )
        {
            // Turned on before delegating to the base editor handling and never reset here, so it
            // stays on for later calls.
            useNativeSize = true;
            base.ModifyEditorObject( target, data, bubbleData );
        }

        private void CreateInstance( GameObject parent, BubbleData.ModifierData data )
        {
            var ladyBugModifierResource = GlobalState.AssetService.LoadAsset<GameObject>( data.data );
            var instance = Instantiate( ladyBugModifierResource );

            instance.name = "LadyBug Modifier";

            instance.transform.SetParent( parent.transform, false );
        }
    }
}
