/*
 * Holds one quest's configuration as read from JSON, through public fields marked for
 * deserialization, and exposes most of them through read-only getters.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Questing {
  public class QuestDefinition {
    [JsonProperty]
    public string id;
    [JsonProperty]
    public QuestType type;
    [JsonProperty]
    public int minimumLevel;
    [JsonProperty]
    public int maximumLevel;
    [JsonProperty]
    public string translationKey;
    [JsonProperty]
    public List<Dictionary<QuestRatingType, int>> difficulty;
    /// <summary>
    /// Restriction keys, each naming a definition in the QuestRestrictionFactory asset.
    /// </summary>
    [JsonProperty]
    public List<string> restrictions;

    /// <summary>
    /// The getters hand back the field references themselves, so a caller that changes the returned
    /// list or dictionary changes this definition.
    /// </summary>
    public QuestType Type { get { return type; } }
    public int MinimumLevel { get { return minimumLevel; } }
    public int MaximumLevel { get { return maximumLevel; } }
    public string TranslationKey { get { return translationKey; } }
    public List<Dictionary<QuestRatingType, int>> Difficulty { get { return difficulty; } }
    public List<string> Restrictions { get { return restrictions; } }
  }
}
