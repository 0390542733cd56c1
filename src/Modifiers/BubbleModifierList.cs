/*
 * Looks up a modifier definition by exact match on both type and data string, returning the first
 * match or null when none matches.
 */
using Model;
using Util;

namespace Modifiers
{
    public class BubbleModifierList : ScriptableList<BubbleModifierDefinition>
    {
        public BubbleModifierDefinition GetDefinitionFromTypeAndData( BubbleModifierType type, string data )
        {
            foreach ( var item in items )
            {
                if ( type == item.Type && data == item.Data )
                {
                    return item;
                }
            }

            return null;
        }
    }
}
