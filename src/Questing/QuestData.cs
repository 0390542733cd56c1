/*
 * The root object for quest configuration read from JSON: the quest definitions, plus a table map
 * keyed first by string and then by rating type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Questing {
  public sealed class QuestData {
    [JsonProperty]
    public List<QuestDefinition> quests;
    [JsonProperty]
    public Dictionary<string, Dictionary<QuestRatingType, string>> tableMap;
  }
}
