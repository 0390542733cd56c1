/*
 * Registers the modifier for the RopeStopper bubble type; applying it adds a RopeStopper component
 * to the target object and reads no modifier data.
 */
using Ropes;
using Model;
using UnityEngine;

namespace Modifiers {
    [BubbleModifier(BubbleModifierType.RopeStopper)]
    public class RopeStopperModifier : EditorBubbleModifier {
        public override BubbleModifierType ModifierType {
            get {
                return BubbleModifierType.RopeStopper;
            }
        }

        protected override void ModifyGameObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData) {
            target.AddComponent<RopeStopper>();
        }
    }
}
