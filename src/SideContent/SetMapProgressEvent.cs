/*
 * Carries a map position clamped to zero or more, e.g. -3 becomes 0. The two-argument form also
 * carries completion and sets initializer, which SideContentMapButton uses to place the avatar
 * directly instead of moving it.
 */
using System;

namespace SideContent
{
  public class SetMapProgressEvent : GameEvent
  {
    public readonly int progress;
    public readonly bool complete;
    public readonly bool initializer;

    public SetMapProgressEvent(int progress)
    {
      this.progress = Math.Max(progress, 0);
    }

    public SetMapProgressEvent(int progress, bool complete) : this(progress)
    {
      this.complete = complete;
      this.initializer = true;
    }
  }
}
