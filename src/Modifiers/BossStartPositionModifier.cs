/*
 * Marks the boss start position; it only reports its modifier type and a fixed sprite name, with
 * no behaviour of its own.
 */
using Model;

namespace Modifiers
{
	[BubbleModifier( BubbleModifierType.BossStartPosition )]
	public class BossStartPositionModifier : EditorBubbleModifier
    {
        public override BubbleModifierType ModifierType
        {
            get
            {
                return BubbleModifierType.BossStartPosition;
            }
        }

		public override string SpriteName
		{
			get
			{
				return "Boss Start Position Modifier";
			}
		}
    }
}
