namespace Questing.Restrictions
{
    using System;
    using System.Collections.Generic;

    using Model;

    using UnityEngine;

    /// <summary>
    /// One entry of the QuestRestrictionFactory asset: its key (Type), the restriction class to
    /// create and the data that restriction is initialized with.
    /// </summary>
    [Serializable]
    public class QuestRestrictionDefinition : BaseDefinition<string>
    {
        [SerializeField]
        private QuestRestrictionType restrictionType;

        [SerializeField]
        private List<int> data = new List<int>();

        [SerializeField]
        private string translationKey;

        public QuestRestrictionType RestrictionType
        {
            get { return restrictionType; }
        }

        public List<int> Data
        {
            get { return data; }
        }

        public string TranslationKey
        {
            get { return translationKey; }
        }
    }
}
