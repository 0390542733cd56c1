/*
 * Applies the Shell bubble modifier by creating a shell prefab as a child of the target object. If
 * the prefab has a ShellEventHandler, its initial state is set from the modifier's data string.
 * The prefab asset is loaded on first use and then reused by this instance.
 */
using Model;
using UnityEngine;

namespace Modifiers {
    [BubbleModifier(BubbleModifierType.Shell)]
    public class ShellModifier : EditorBubbleModifier {
        private const string PREFAB_PATH = "ShellModifier";
        private GameObject prefab;

        public override BubbleModifierType ModifierType {
            get {
                return BubbleModifierType.Shell;
            }
        }

        public override string SpriteName {
            get {
                return "Shell Modifier";
            }
        }

        protected override void ModifyGameObject(GameObject target, BubbleData.ModifierData data, BubbleData bubbleData) {
            this.CreateInstance(target, data);
        }

        private void CreateInstance(GameObject parent, BubbleData.ModifierData data) {
            // The asset is loaded only while the field is null, so later calls on this instance
            // reuse the cached prefab.
            this.prefab = this.prefab ?? GlobalState.AssetService.LoadAsset<GameObject>(PREFAB_PATH);

            GameObject newGameObject = Object.Instantiate<GameObject>(this.prefab);
            newGameObject.name = this.SpriteName;
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // new parent instead of keeping its world placement.
            newGameObject.transform.SetParent(parent.transform, false);

            ShellEventHandler eventHandler = newGameObject.GetComponent<ShellEventHandler>();
            if (eventHandler != null) {
                // The data must parse as an integer or int.Parse throws. A value of 0 maps to
                // ShellState 1 and any other value to ShellState 0, so "0" gives 1 and "2" gives
                // 0.
                int initialStateValue = int.Parse(data.data);
                eventHandler.initialState = (ShellState)(initialStateValue == 0 ? 1 : 0);
            }
        }
    }
}
