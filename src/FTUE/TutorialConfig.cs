/*
 * Describes the tutorial setup as Unity-serializable data: a list of tutorial entries and a list
 * of reward lists, with no behavior of its own, so all meaning comes from whatever code reads
 * these fields.
 */
using System;
using UnityEngine;

using System.Collections.Generic;
using Zenject;
using Fingers;

namespace FTUE {
  [Serializable]
  public sealed class TutorialConfig {
    [Serializable]
    public sealed class TutorialData {
      [SerializeField]
      public string id;
      [SerializeField]
      public TutorialTrigger trigger;
      [SerializeField]
      public int level;
      [SerializeField]
      public bool skippable;
      [SerializeField]
      public string config;
      [SerializeField]
      public string reward;
      [SerializeField]
      public string text;
      [SerializeField]
      public bool disableLoadingOverlay;
      [SerializeField]
      public bool unlockKidPowerUp;
      [SerializeField]
      public string nameKidPowerUp;
      [SerializeField]
      public string identifier;
      [SerializeField]
      public bool inMap;

      [SerializeField]
      public int step;

      /// <summary>
      /// The initializer makes Equals the default comparison whenever an entry is created without
      /// setting this field.
      /// </summary>
      [SerializeField]
      public ComparerType levelComparer = ComparerType.Equals;
    }

    [Serializable]
    public sealed class Reward {
      [SerializeField]
      public string item;
      [SerializeField]
      public int count;
    }

    [Serializable]
    public sealed class RewardList {
      [SerializeField]
      public string id;
      [SerializeField]
      public List<Reward> rewards;
    }

    [SerializeField]
    public List<TutorialData> tutorials;
    [SerializeField]
    public List<RewardList> rewardLists;
  }
}
