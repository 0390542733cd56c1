/*
 * Forwards this object's 2D trigger enter and exit messages to one serialized event, passing the
 * other collider plus true on enter and false on exit.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

public class TriggerDispatcher2D : MonoBehaviour
{
    [Serializable]
    public class TriggerReceiverEvent2D : UnityEvent<Collider2D, bool> {}

    [SerializeField]
    private TriggerReceiverEvent2D onTrigger2DEvent;

    private void OnTriggerEnter2D(Collider2D other)
    {
        onTrigger2DEvent.Invoke(other, true);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        onTrigger2DEvent.Invoke(other, false);
    }
}
