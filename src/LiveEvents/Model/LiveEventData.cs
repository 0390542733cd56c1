/*
 * Config shapes for live events: HeaderData holds the complete, fail and progress popup headers,
 * and LiveEventData maps event IDs to definitions.
 */
using System;
using System.Collections.Generic;

namespace LiveEvents.Model
{
    [Serializable]
    public sealed class HeaderData
    {
        public string complete;
        public string fail;
        public string progress;
    }

    public sealed class LiveEventData
    {
        public Dictionary<string, LiveEventDefinition> events;

        /// <summary>
        /// Returns the held dictionary itself, not a copy.
        /// </summary>
        public Dictionary<string, LiveEventDefinition> ToDictionary()
        {
            return events;
        }
    }
}
