/*
 * Turns a string key into a ready restriction: the key selects a stored definition, whose
 * restriction type picks a class through an attribute-keyed factory, and the new instance is
 * initialized with the definition's data. Unknown keys are logged as errors and yield null.
 */
namespace Questing.Restrictions
{
    using Util;

    using gs.log;

    public class QuestRestrictionFactory : ScriptableDictionary<string, QuestRestrictionDefinition>
    {
        /// <summary>
        /// Keys each restriction class by the type in its QuestRestriction attribute.
        /// </summary>
        private class RestrictionFactory : AttributeDrivenFactory<QuestRestriction, QuestRestrictionAttribute, QuestRestrictionType>
        {
            public RestrictionFactory()
            {
            }

            protected override QuestRestrictionType GetKeyFromAttribute(QuestRestrictionAttribute attribute)
            {
                return attribute.RestrictionType;
            }
        }

        private RestrictionFactory factory = new RestrictionFactory();

        private Logger logger;

        public QuestRestrictionFactory()
        {
        }

        public QuestRestriction CreateRestriction(string key)
        {
            if (definitionLookup == null) CreateLookup();
            QuestRestriction restriction = null;

            if (definitionLookup.ContainsKey(key))
            {
                var def = GetDefinitionByType(key);
                restriction = factory.Create(def.RestrictionType);
                restriction.Initialize(def.Data);
            }
            else
            {
                // The logger is fetched only on the first miss and then reused.
                logger = logger ?? GlobalState.GetLogger(GetType());
                logger.Error(string.Format("{0} restriction key does not match any available definitions.", key));
            }

            return restriction;
        }
    }
}
