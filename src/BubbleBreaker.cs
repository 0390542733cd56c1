/*
 * Kills whatever game object enters this trigger, using the Cull death type by default.
 */
using UnityEngine;

public class BubbleBreaker : MonoBehaviour
{
    protected void OnTriggerEnter2D(Collider2D collider)
    {
        KillBubble(collider.gameObject);
    }

    protected virtual void KillBubble(GameObject bubble)
    {
        BaseBubbleDeath.KillBubble(bubble, BubbleDeathType.Cull);
    }
}
