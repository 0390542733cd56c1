/*
 * Returns the current call stack as text, skipping the first depth frames.
 */
using System.Diagnostics;

namespace Util {
  public static class DiagnosticsUtil {
    public static string StackTrace(int depth = 1, bool stripLeadingSpaces = false) {
      var stackTrace = new StackTrace(depth).ToString();
      if (stripLeadingSpaces) {
        // Removes each four-space run anywhere in the text, not only at line starts.
        stackTrace = stackTrace.Replace("    ", string.Empty);
      }
      return stackTrace;
    }
  }
}
