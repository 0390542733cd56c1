/*
 * Tags a restriction class with the single QuestRestrictionType under which the factory keys it.
 */
namespace Questing.Restrictions
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class QuestRestrictionAttribute : Attribute
    {
        public QuestRestrictionAttribute(QuestRestrictionType type)
        {
            RestrictionType = type;
        }

        public QuestRestrictionType RestrictionType { get; private set; }
    }
}
