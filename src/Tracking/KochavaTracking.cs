/*
 * Listener that loads tracking definitions from a JSON text asset in Start. When handed a
 * definition and a game event, it fires a Kochava event with the definition's name and data. A
 * definition with test values fires only when every named public field of the game event equals
 * its expected value.
 */
using Event.Dynamic;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Tracking
{
    public sealed class KochavaTracking : DynamicEventListener<KochavaEvent>
    {

        [SerializeField]
        private TextAsset eventDefinitions;

        public KochavaTracking()
        {
        }

        public void Start()
        {
            InitializeFromJSON(eventDefinitions.text);
        }

        protected override void HandleEvent(KochavaEvent eventDefinition, GameEvent gameEvent)
        {
            if (CheckTestValues(eventDefinition, gameEvent))
            {
                Kochava.FireEvent(eventDefinition.Name, eventDefinition.Data);
            }
        }

        private bool CheckTestValues(KochavaEvent eventDefinition, GameEvent gameEvent)
        {
            // A definition with no test table passes. An empty table also passes, since All
            // returns true for no items.
            var passesTests = eventDefinition.TestValues == null;
            if (!passesTests)
            {
                var type = gameEvent.GetType();
                passesTests = eventDefinition.TestValues
                    .All(pair => TestFieldValue(type, gameEvent, pair.Key, pair.Value));
            }
            return passesTests;
        }

        private bool TestFieldValue(System.Type type, GameEvent instance, string name, object expectedValue)
        {
            // GetField finds public fields only, not properties, so a missing or property-backed
            // name fails the test.
            var fieldInfo = type.GetField(name);
            var valueChecks = fieldInfo != null;
            if (valueChecks)
            {
                var fieldValue = fieldInfo.GetValue(instance);
                // Relies on the expected value's Equals, so boxed types must match: a boxed long 3
                // does not equal a boxed int 3.
                valueChecks = (expectedValue == null && fieldValue == null) ||
                    (expectedValue != null && expectedValue.Equals(fieldValue));
            }
            return valueChecks;
        }
    }
}
