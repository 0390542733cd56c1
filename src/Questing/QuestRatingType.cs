namespace Questing {
  /// <summary>
  /// How hard a quest is; quests are offered one per rating.
  /// </summary>
  public enum QuestRatingType {
    Easy,
    Medium,
    Hard
  }
}
