using System;

namespace Util {
  public static class LongExtensions {
    public static long Clamp(this long value, long min, long max) {
      // The result is never below min; if min exceeds max, min wins.
      return Math.Max(Math.Min(value, max), min);
    }

    public static long Lerp(this long from, long to, double amount) {
      amount = Math.Max(Math.Min(amount, 1d), 0d);
      // For example, 0.Lerp(10, 0.25) gives Round(2.5) = 2, because Math.Round rounds half to
      // even.
      return from + (long)Math.Round((to - from) * amount);
    }
  }
}
