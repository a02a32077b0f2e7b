/*
 * Base for the script edits applied to an object: create, alter and drop. Each edit has a place in
 * the text and names its target by database, schema, name and type, and ExecuteAction applies it
 * to a ScriptObject.
 */
using System;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal abstract class ScriptAction : IComparable<ScriptAction>
    {
        internal UniqueId UniqueId { get; } = new UniqueId();

        public string Database { get; set; }

        public Location Location { get; set; }

        public string Name { get; set; }

        public SqlTypes ObjectType { get; set; }

        public string Schema { get; set; }

        internal abstract void ExecuteAction(ScriptObject scriptObject);

        /// <summary>
        /// Orders actions by Location and breaks ties with UniqueId, so actions at the same place
        /// still get an order. ScriptObjectActions relies on this order for its binary-search
        /// insertion.
        /// </summary>
        public int CompareTo(ScriptAction other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            var result = Location.CompareTo(other.Location);
            if (result == 0)
            {
                result = UniqueId.CompareTo(other.UniqueId);
            }

            return result;
        }

        internal virtual void AddBaseLocation(Location baseLocation)
        {
            Location = GoBlockChangesTracker.AddBaseLocation(Location, baseLocation);
        }

        /// <summary>
        /// Location.Change adjusts the location in place for the text edit described by range.
        /// </summary>
        internal virtual void UpdateLocation(TextRange range)
        {
            Location.Change(range);
        }
    }
}
