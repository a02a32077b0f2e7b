/*
 * An index source identified by database, table and index ids, which passes those ids as query
 * parameters combined with the parent's, and whose availability copies the parent's flag.
 */
using System;

using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public class IndexSource : SourceBase
    {
        public IndexSource(Guid id, int databaseId, int tableId, int indexId)
            :base(id)
        {
            Type = SourceType.Index;
            DatabaseId = databaseId;
            TableId = tableId;
            IndexId = indexId;
            // No used-space figure exists until one is set.
            UsedSpace = null;
        }

        public int DatabaseId { get; set; }
        public int TableId { get; set; }
        public int IndexId { get; set; }
        public double? UsedSpace { get; set; }

        public override object Params
        {
            get
            {
                var myParams = new { DatabaseId = DatabaseId, TableId = TableId, IndexId = IndexId };
                if (Parent == null || Parent.Params == null)
                    return myParams;

                return myParams.Combine(Parent.Params);
            }
        }

        public override bool CheckAvailable()
        {
            return Parent.IsAvailable;
        }

    }
}
