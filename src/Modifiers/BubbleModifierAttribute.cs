/*
 * Tags a modifier class with the modifier type it handles; at most one tag is allowed per class.
 */
using System;
using Model;

namespace Modifiers
{
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
    public class BubbleModifierAttribute : Attribute
    {
        public BubbleModifierAttribute( BubbleModifierType type )
        {
            ModifierType = type;
        }

        public BubbleModifierType ModifierType { get; private set; }
    }
}
