/*
 * Bubble explosion that turns each hit group from the scan function into a paused pop reaction.
 * Reactions get rising delays and are dispatched as they are made.
 */
using System.Collections.Generic;
using UnityEngine;
using Service;
using Reaction;
using gs.log;
using Event.Timed;

public class TriplePowerUpTrigger : BubbleExplode
{
    public TriplePowerUpTrigger() : base()
    {
    }
    protected override List<PopReaction> CreateReactions()
    {
        List<PopReaction> reactions = new List<PopReaction>();
        int index = 0;
        float delay = 0.0f;
        foreach (IEnumerable<GameObject> hitGroup in this.scanFunction())
        {
            // Sets the death effect before each group's reaction is built. Indices 0 to 6 pick 0,
            // since (0-3)>>2 is -1 and gets clamped. Indices 7 to 10 pick 1, and 11 upward pick 2.
            this.deathAnimationType = this.precursorDefinitions[Mathf.Clamp((index - 3) >> 2, 0, 2)].DeathEffectType;
            index++;

            PopReaction reaction = new PopReaction(GetTargetsForHitGroup(hitGroup)) { Paused = true, Delay = delay };
            reactions.Add(reaction);
            // Delays run 0, d, 2d and so on, with d the scan grouping delay.
            delay += this.scanGroupingDelay;
            ReactionEvent.Dispatch(reaction);
        }
        return reactions;
    }
}
