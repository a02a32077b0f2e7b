/*
 * Holds statistics for one table column as strings, identified by owner, table and column name.
 */
using System;

namespace SelsaRen.Common.Documenter.Classes
{
    public class ColumnStat
    {

        /// <summary>
        /// Text fields start empty and the four statistics start as the string 0, so none is null
        /// after construction.
        /// </summary>
        public ColumnStat()
        {
            Owner = String.Empty;
            Table = String.Empty;
            Name = String.Empty;
            ColumnType = String.Empty;
            Min = "0";
            Max = "0";
            Average = "0";
            UsageRating = "0";
        }

        public String Average { get; set; }

        public String ColumnType { get; set; }

        public String Max { get; set; }

        public String Min { get; set; }

        public String Name { get; set; }

        public String Owner { get; set; }

        public String Table { get; set; }

        public String UsageRating { get; set; }
    }
}
