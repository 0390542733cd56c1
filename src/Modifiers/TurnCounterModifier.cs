/*
 * Handles the TurnCounter modifier, whose value defaults to "20" when missing. At runtime it gives
 * the parsed count to every ITurnCounter component on the target, and in the editor it shows the
 * raw value as bubble text.
 */
using Model;
using UnityEngine;

namespace Modifiers {
    [BubbleModifier(BubbleModifierType.TurnCounter)]
    public sealed class TurnCounterModifier : BubbleModifier {
        public const string MISSING_VALUE = "20";

        public override BubbleModifierType ModifierType {
            get {
                return BubbleModifierType.TurnCounter;
            }
        }

        public override string DefaultValue {
            get {
                return MISSING_VALUE;
            }
        }

        /// <summary>
        /// Overridden with an empty body, so this modifier makes no change to the bubble data.
        /// </summary>
        protected override void ModifyBubbleData(BubbleData bubbleData, BubbleData.ModifierData data) {}

        protected override void ModifyGameObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData) {
            foreach (ITurnCounter turnCounter in target.GetComponents<ITurnCounter>()) {
                // The string is parsed once per component and throws on non-numeric data; if there
                // are no ITurnCounter components, nothing is parsed.
                turnCounter.SetTurnCount(int.Parse(data.data));
            }
        }

        protected override void ModifyEditorObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData) {
            this.SetBubbleText(target, data.data);
        }
    }
}
