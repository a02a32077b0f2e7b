/*
 * An availability database source identified by a database id, whose availability copies its
 * parent's IsAvailable flag without a query of its own.
 */
using System;

using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public class AvailabilityDatabaseSource : SourceBase
    {
        public AvailabilityDatabaseSource(Guid id, int databaseId)
            :base(id)
        {
            Type = SourceType.AvailabilityDatabase;
            DatabaseId = databaseId;
        }

        public int DatabaseId { get; set; }

        public override bool CheckAvailable()
        {
            return Parent.IsAvailable;
        }
    }
}
