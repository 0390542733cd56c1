namespace Questing {
  /// <summary>
  /// What a quest or live event asks for; QuestGoalFactory gives the goal that counts it.
  /// </summary>
  public enum QuestType {
    Clear,
    Cull,
    Pop,
    Match,
    Persist,
    Get,
    Use,
    Win,
    WinStreak,
    SideContent,
    UnlimitedLives
  }
}
