// Stand-in for the rewarded-video ad network SDK: in process, no network, no video. A placement's ad is requested,
// then shown; the show reports Watched a frame later, or Failed when no ad was requested (or none is to be had).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdNetwork
{
    public enum ShowResult { Watched, Failed }

    public static class Ads
    {
        static readonly HashSet<string> s_Ready = new HashSet<string>();

        // Stand-in only: whether the network has ads to give (fill).
        public static bool HasFill { get; set; } = true;

        // Stand-in only: the placements shown since Initialize, in order.
        public static List<string> Shown { get; } = new List<string>();

        public static void Initialize()
        {
            s_Ready.Clear();
            Shown.Clear();
            HasFill = true;
        }

        public static bool IsAvailable(string placement) => HasFill && !string.IsNullOrEmpty(placement);

        public static void Request(string placement)
        {
            if (IsAvailable(placement)) s_Ready.Add(placement);
        }

        public static void Show(string placement, Action<ShowResult> onFinished)
        {
            bool ready = placement != null && s_Ready.Remove(placement);
            if (ready) Shown.Add(placement);
            EngineCore.NextFrame.Add(() => onFinished?.Invoke(ready ? ShowResult.Watched : ShowResult.Failed));
        }
    }
}
