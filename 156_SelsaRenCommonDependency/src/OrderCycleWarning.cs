/*
 * Builds the warning reported when ordering finds a dependency cycle. The constructor hands the
 * resource format string to BaseWarning's format constructor with three arguments: the parsed
 * object, the dependency and a text rendering of the cycle chain. The format constructor fills
 * them in with the invariant culture. It also keeps the object, the dependency and the cycle,
 * reduced to its ParsedObject entries, for callers to inspect.
 */
using SelsaRen.Common.Dependency.Properties;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
	/// Represents warning described objects that participate in cycle.
    /// </summary>
    public class OrderCycleWarning : BaseWarning
    {
        /// <summary>
		/// Represents list of parsed objects that participate in cycle.
        /// </summary>
        public List<ParsedObject> Cycle
        {
            get { return cycleObjects; }
        }

        /// <summary>
		/// Represents dependency that defines dependency cycle.
        /// </summary>
        public Dependency Dependency
        {
            get { return dependency; }
        }

        /// <summary>
		/// Represents parse object that participates in cycle.
        /// </summary>
        public ParsedObject ParsedObject
        {
            get { return parsedObject; }
        }

        /// <summary>
        /// Argument order matters: the resource format's placeholders are filled with parsedObject,
        /// dependency and then the cycle text.
        /// </summary>
        internal OrderCycleWarning(ParsedObject parsedObject, Dependency dependency, IList<OrderParsedObject> cycle)
            : base(warningMessage,parsedObject, dependency, GetDescriptionCycle(cycle))
        {
            this.parsedObject = parsedObject;
            this.dependency = dependency;
            cycleObjects = GetCycle(cycle);
        }

        /// <summary>
        /// A null cycle gives an empty list; an entry built from a plain dependency has no
        /// ParsedObject, so a null is added for it.
        /// </summary>
        private static List<ParsedObject> GetCycle(IEnumerable<OrderParsedObject> cycle)
        {
            List<ParsedObject> cycleObjects = new List<ParsedObject>();
            if (cycle != null)
            {
                foreach (OrderParsedObject orderParsedObject in cycle)
                {
                    cycleObjects.Add(orderParsedObject.ParsedObject);
                }
            }
            return cycleObjects;
        }

        /// <summary>
        /// Closes the chain back at the first entry, for example entries A and B give "A
        /// &lt;type&gt; -&gt; B &lt;type&gt; -&gt; A &lt;type&gt;"; a null or empty cycle gives an
        /// empty string.
        /// </summary>
        private static string GetDescriptionCycle(IList<OrderParsedObject> cycle)
        {
            string description = string.Empty;
            if (cycle != null && cycle.Count > 0)
            {

                foreach (OrderParsedObject orderParsedObject in cycle)
                {
                    description += orderParsedObject.Object?.ToString() + " <" + orderParsedObject.ObjectType + "> -> ";
                }
                description += cycle[0].Object?.ToString() + " <" + cycle[0].ObjectType + ">";
            }
            return description;
        }

        private readonly List<ParsedObject> cycleObjects;
        private readonly Dependency dependency;
        private readonly ParsedObject parsedObject;

        /// <summary>
        /// Static, so it is already set when the constructor passes it to the base call.
        /// </summary>
        private static readonly string warningMessage = Resources.ORDERBROKECYCLE;
    }
}
