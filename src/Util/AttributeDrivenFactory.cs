using System;
using System.Collections.Generic;

namespace Util
{
	/// <summary>
	/// Creates instances of the TBase classes tagged with TAttribute, picked by the key each
	/// attribute carries.
	/// </summary>
	public abstract class AttributeDrivenFactory<TBase, TAttribute, TKey> where TAttribute : Attribute
	{
		private Dictionary<TKey, Type> types;

		protected abstract TKey GetKeyFromAttribute(TAttribute attribute);

		/// <summary>
		/// Throws KeyNotFoundException when no class carries the key.
		/// </summary>
		public TBase Create(TKey key)
		{
			if (types == null)
			{
				types = new Dictionary<TKey, Type>();
				foreach (Type type in ReflectionUtil.GetDerivedTypes<TBase>())
				{
					var attribute = (TAttribute)Attribute.GetCustomAttribute(type, typeof(TAttribute), false);
					if (attribute != null)
					{
						types.Add(GetKeyFromAttribute(attribute), type);
					}
				}
			}
			return (TBase)Activator.CreateInstance(types[key]);
		}
	}
}
