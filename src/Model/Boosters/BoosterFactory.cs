namespace Model.Boosters
{
    using System.Collections.Generic;
    using UnityEngine;
    /// <summary>
    /// Asset that lists the booster definitions and finds one by its booster name.
    /// </summary>
    public sealed class BoosterFactory : ScriptableObject
    {
        [SerializeField]
        List<BoosterDefinition> definitions = new List<BoosterDefinition>();

        /// <summary>
        /// Null when no definition has that name.
        /// </summary>
        public BoosterDefinition GetDefinition(string name)
        {
            return definitions.Find(definition => definition.BoosterName == name);
        }
    }
}
