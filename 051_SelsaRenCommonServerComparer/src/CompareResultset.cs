/*
 * Gathers compared objects into ResultItems, skipping nulls and PROTOCOL or PAYLOAD types, and
 * reports each kept one to the engine. AddRange filters item by item the same way.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class CompareResultset
    {
        /// <summary>
        /// Each accepted object is reported through this, so it must be non-null once any object
        /// passes the filter.
        /// </summary>
        private ServerComparerEngine engine;

        internal List<ComparedObject> ResultItems { get; } = new List<ComparedObject>();
        public CompareResultset(ServerComparerEngine _engine)
        {
            engine = _engine;
        }

        public void Add(ComparedObject co)
        {
            if (co != null && co.Type != ObjectType.PROTOCOL && co.Type != ObjectType.PAYLOAD)
            {
                ResultItems.Add(co);
                engine.NotifyCompareProgress(co);
            }
        }

        public void AddRange(IEnumerable<ComparedObject> range)
        {
            foreach (var item in range)
            {
                if (item != null && item.Type != ObjectType.PROTOCOL && item.Type != ObjectType.PAYLOAD)
                {
                    ResultItems.Add(item);
                    engine.NotifyCompareProgress(item);
                }
            }
        }
    }
}
