/*
 * JSON-mapped tracking definition: the name and data string to fire, plus optional field values
 * that a game event must match first.
 */
using Event.Dynamic;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Tracking
{
    public sealed class KochavaEvent : BaseEventDefinition
    { 
        [JsonProperty("test_values")]
        public Dictionary<string, object> TestValues { get; private set; }

        [JsonProperty("name")]
        public string Name { get; private set; }

        [JsonProperty("data")]
        public string Data { get; private set; }
    }
}
