using System;
using UnityEngine;

namespace WinStreak.Event
{
    /// <summary>
    /// Asks the shooter to turn its next amount bubbles into bubbles of the definition, with the
    /// overlay on them and the modifier run on each.
    /// </summary>
    public sealed class ReplaceCurrentBubblesEvent : GameEvent
    {
        public BubbleDefinition definition;
        public string overlay;
        public int amount;
        public Action<GameObject> modifier;

        public ReplaceCurrentBubblesEvent(BubbleDefinition definition, string overlay, int amount, Action<GameObject> modifier)
        {
            this.definition = definition;
            this.overlay = overlay;
            this.amount = amount;
            this.modifier = modifier;
        }
    }
}
