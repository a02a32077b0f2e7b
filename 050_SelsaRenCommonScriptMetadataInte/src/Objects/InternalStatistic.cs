/*
 * Holds one statistics entry: a named parent and a column with its ordinal, plus the no-recompute,
 * filter and incremental options. It writes them as a nine-value row for the statistics set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class InternalStatistic : DataObject
    {
        private string parent_name;
        private int parent_id;
        private string column_name;
        private int column_ordinal;
        private bool no_recompute;
        private string filter;
        private bool incremental;

        public InternalStatistic(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Statistics) { }

        public string ParentName
        {
            get => parent_name;
            set => parent_name = value;
        }

        /// <summary>
        /// Backed by its own field and set independently of any other parent link.
        /// </summary>
        public int ParentId
        {
            get => parent_id; 
            set => parent_id = value; 
        }

        public string ColumnName
        {
            get => column_name;
            set => column_name = value;
        }

        public int ColumnOrdinal
        {
            get => column_ordinal;
            set => column_ordinal = value;
        }

        public bool NoRecompute
        {
            get => no_recompute;
            set => no_recompute = value;
        }

        public string Filter
        {
            get => filter;
            set => filter = value;
        }

        public bool Incremental
        {
            get => incremental;
            set => incremental = value;
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.statistics)
            {
                // The order is parent id, parent name, statistic name and statistic id, then the
                // column and options. Text values, including the filter, are written as they are,
                // null included.
                values[0] = parent_id;
                values[1] = parent_name;
                values[2] = Name;
                values[3] = Id;
                values[4] = ColumnName;
                values[5] = column_ordinal;
                values[6] = NoRecompute;
                values[7] = Filter;
                values[8] = incremental;
                
                return true;
            }

            // Any other set writes nothing.
            return false;   
        }
    }
}
