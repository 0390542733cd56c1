/*
 * Groups the coin, heart and booster handlers under one persisted state handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace State {
  // Handles state relating to currency and possibly other purchasables.
  public class Purchasables : PersistableStateHandler {
    public Purchasables() {}

    public Coins coins { get; private set; }
    public Hearts hearts { get; private set; }
    public Boosters boosters { get; private set; }

    public override void Initialize(IDictionary<string, object> topLevelState) {
      base.Initialize(topLevelState);

      // Each sub-handler is built from the inherited state, so these calls come after
      // base.Initialize. Until Initialize runs, coins, hearts and boosters are null.
      coins = BuildStateHandler<Coins>(state);
      hearts = BuildStateHandler<Hearts>(state);
      boosters = BuildStateHandler<Boosters>(state);
    }
  }
}
