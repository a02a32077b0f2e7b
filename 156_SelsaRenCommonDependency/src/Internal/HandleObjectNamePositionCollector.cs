/*
 * Keeps the name positions recorded for each SQL object and hands them back on request.
 * AddPosition and GetPosition both wrap the object in a PositionItem probe and look it up in one
 * sorted collection through PositionItemEqualityComparer. Because of that lookup, an object
 * already stored is updated in place instead of being added again. Two items match when they have
 * the same cached hash of the object's Key and the same Obj under ==.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class HandleObjectNamePositionCollector
    {
        private readonly SortedCollection<PositionItem> data = new SortedCollection<PositionItem>();
        private readonly IEqualityComparer<PositionItem> equalityComparer = new PositionItemEqualityComparer();

        internal void AddPosition(ISqlObject obj, HandleObjectNamePositions positions)
        {
            var posItem = new PositionItem(obj, positions);
            // When an entry for the same object already exists, its Positions are replaced, which
            // keeps one entry per object.
            var item = data.FindItem(posItem, equalityComparer);
            if (item != null)
			{
				item.Positions = positions;
				return;
			}

			data.AddWithSort(posItem);
        }

		internal HandleObjectNamePositions GetPosition(ISqlObject obj)
        {
            // The probe carries null positions, since only its object takes part in matching.
            // Returns null when nothing was stored for the object.
            var posItem = new PositionItem(obj, null);
            var item = data.FindItem(posItem, equalityComparer);
            if (item != null)
            {
                return item.Positions;
            }
            return null;
        }

        private class PositionItem
        {
            private readonly int hashCode;

			internal PositionItem(ISqlObject obj, HandleObjectNamePositions positions)
            {
                Obj = obj;
                Positions = positions;

                // The hash of obj.Key is taken once here and reused by Equals and GetHashCode, so
                // later changes to the Key are not seen by matching.
                hashCode = obj.Key.GetHashCode();
            }

            private ISqlObject Obj { get; }

            public HandleObjectNamePositions Positions { get; set; }

			public override bool Equals(object otherObj)
            {
                var otherPositionItem = (PositionItem)otherObj;
                return hashCode == otherPositionItem.hashCode && otherPositionItem.Obj == Obj;
            }

            public override int GetHashCode()
            {
                return hashCode;
            }
        }

        private class PositionItemEqualityComparer : IEqualityComparer<PositionItem>
        {
            public bool Equals(PositionItem x, PositionItem y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }

                if (y == null)
                {
                    throw new ArgumentNullException("y");
                }

                return x.Equals(y);
            }

            public int GetHashCode(PositionItem obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }

                return obj.GetHashCode();
            }
        }
    }
}
