/*
 * Tags a method with a key and a set of event types; AllowMultiple lets one method carry several
 * of these tags.
 */
namespace Analytics.Events
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public class ContextualDataRelayAttribute : Attribute
  {
    public ContextualDataRelayAttribute(string key, params Type[] eventTypes)
    {
      Name = key;
      // When no event types are given, the list is empty.
      EventType = eventTypes.ToList();
    }

    public string Name { get; private set; }

    public List<Type> EventType { get; private set; }
  }
}
