/*
 * Slideout events: one carries the GameObject whose slideout started, the other marks the queue
 * finishing.
 */
using UnityEngine;

namespace Slideout {

    public sealed class SlideoutQueueCompleteEvent : GameEvent {}

    public sealed class SlideoutStartEvent : GameEvent {
        public GameObject instance;

        public SlideoutStartEvent (GameObject instance) {
            this.instance = instance;
        }
    }
}
