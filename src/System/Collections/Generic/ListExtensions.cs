/*
 * List helpers to swap an item to an index, sort by a selected key, and add only absent items.
 */
using System;
using System.Collections.Generic;

namespace System.Collections.Generic {
  public static class ListExtensions {
    public static void Swap<T>(this List<T> list, T item, int newIndex) {
      // NOTE: If there are duplicates, only the first one is swapped.
      var index = list.IndexOf(item);
      // An absent item leaves the list unchanged, and an out-of-range newIndex throws. For
      // example, [a,b,c].Swap(c,0) gives [c,b,a].
      if (index >= 0 && newIndex != index) {
        var temp = list[newIndex];
        list[newIndex] = item;
        list[index] = temp;
      }
    }  // Swap

    public static void SortOn<T, R>(this List<T> list, Func<T, R> selector) where R : IComparable {
      // The selector runs twice per comparison; List.Sort is unstable, so equal keys may reorder.
      list.Sort((left, right) => selector(left).CompareTo(selector(right)));
    }  // SortOn

    public static bool TryAdd<T>(this List<T> list, T item) {
      // Contains is a linear scan; the method returns true only when it adds the item.
      var contains = list.Contains(item);
      if (!contains) {
        list.Add(item);
      }
      return !contains;
    }  // TryAdd
  }
}
