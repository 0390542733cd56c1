/*
 * Finds concrete types assignable to T by scanning the loaded types with a LINQ filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Util
{
	public static class ReflectionUtil
	{
		public static IEnumerable<Type> GetDerivedTypes<T>()
		{
			Type baseType = typeof(T);
			// Only the assembly holding this code is searched; types elsewhere are not returned.
			Assembly assembly = Assembly.GetExecutingAssembly();
			Type[] types = assembly.GetTypes();

			// IsAssignableFrom is true for T itself, so T is included when concrete.
			IEnumerable<Type> derived = from t in types where baseType.IsAssignableFrom(t) select t;
			return from t in derived where !t.IsAbstract && !t.IsInterface select t;
		}
	}
}
