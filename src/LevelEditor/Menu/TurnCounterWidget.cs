/*
 * Lets the level editor set the turn count of a bubble that has a TurnCounter modifier.
 * CreateWidget stores the bubble's first TurnCounter modifier and the Text of its view. It then
 * builds a panel whose input field reports edits to OnInputEndEdit, which writes the value back to
 * both. CreateWidget must therefore run before any edit arrives.
 */
using System;
using System.Linq;
using Model;
using Modifiers;
using UnityEngine;
using UnityEngine.UI;

namespace LevelEditor.Menu
{
    public sealed class TurnCounterWidget : MenuWidgetBase, MenuWidget
    {
        const string PREFAB_PATH = "LevelEditor/Menu/TurnCounterPanel";

        GameObject prefab;
        BubbleData.ModifierData modifierData;
        Text bubbleViewText;

        public int SortOrder { get { return 99; } }

        public bool IsValidFor(BubbleData bubble)
        {
            // A bubble with a null modifiers list is rejected here rather than failing inside Any.
            return bubble.modifiers != null && bubble.modifiers.Any(m => m.type == BubbleModifierType.TurnCounter);
        }

        public GameObject CreateWidget(BubbleData bubble)
        {
            // The prefab is loaded on the first call and reused after that.
            prefab = prefab ?? GlobalState.AssetService.LoadAsset<GameObject>(PREFAB_PATH);
            bubbleViewText = Manipulator.Views[bubble.Key].GetComponentInChildren<Text>();
            modifierData = bubble.modifiers.First(m => m.type == BubbleModifierType.TurnCounter);

            var go = UnityEngine.Object.Instantiate(prefab);
            var input = go.GetComponentInChildren<InputField>();
            // The missing-value marker is not shown, so the field starts empty for a counter that
            // was never set.
            if (modifierData.data != TurnCounterModifier.MISSING_VALUE)
            {
                input.text = modifierData.data;
            }
            input.onEndEdit.AddListener(OnInputEndEdit);
            return go;
        }

        void OnInputEndEdit(string input)
        {
            int value = 0;
            int.TryParse(input, out value);
            // Text that does not parse gives 0, so "abc" and "0" both store the missing-value
            // marker, while "5" stores "5".
            modifierData.data = (value == 0) ? TurnCounterModifier.MISSING_VALUE : value.ToString();
            bubbleViewText.text = modifierData.data;
        }
    }
}
