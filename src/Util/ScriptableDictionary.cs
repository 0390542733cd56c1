/*
 * Asset base class that maps each definition's Type to the definition, building the lookup table
 * lazily on first query.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

namespace Util
{
	public abstract class ScriptableDictionary<BaseType, DefinitionType> : ScriptableObject
		where DefinitionType : BaseDefinition<BaseType>
	{
		[SerializeField] 
		protected List<DefinitionType> definitions;

		// LookUps
		protected Dictionary<BaseType, DefinitionType> definitionLookup = null;

		protected ScriptableDictionary()
		{
		}

		public virtual DefinitionType GetDefinitionByType(BaseType type)
		{
			CreateLookup();
			// An unknown type throws KeyNotFoundException.
			return definitionLookup[type];
		}

		protected void CreateLookup()
		{
			// Built once and cached, so later changes to the definitions list are not seen unless
			// definitionLookup is reset to null.
			definitionLookup = definitionLookup ?? CreateLookupTable<BaseType, DefinitionType>(definitions);
		}

		protected Dictionary<K, V> CreateLookupTable<K, V>(List<V> items) where V : BaseDefinition<K>
		{
			var lookupTable = new Dictionary<K, V>();

			foreach (var item in items)
			{
				// Two definitions with the same Type throw ArgumentException and no lookup is
				// cached.
				lookupTable.Add(item.Type, item);
			}

			return lookupTable;
		}
	}
}
