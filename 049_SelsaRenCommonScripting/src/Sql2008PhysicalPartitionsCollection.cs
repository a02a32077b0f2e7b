/*
 * Holds the partitions of an index or primary key, keyed by partition number, and turns their
 * compression settings into DATA_COMPRESSION text. The owner must set Formater before calling
 * DataCompressionOption, which reads its options and Tab. Partitions are grouped by upper-cased
 * compression name, with NONE skipped. Each group becomes one clause, and the clauses are joined
 * by commas.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Physical partitions of Index SubObject
    /// </summary>
    public class Sql2008PhysicalPartitionsCollection : SubObjectsCollection
    {
        #region Fields
        private IScriptFormatProvider formater;
        #endregion

        #region Properties
        internal IScriptFormatProvider Formater
        {
            get { return this.formater; }
            set { this.formater = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Typed wrapper that stores the partition under its number as the key.
        /// </summary>
        internal void Add(int key, Sql2008Partition partition)
        {
            this.Add((object)key, partition);
        }

        internal string DataCompressionOption(bool needPartitionNumber)
        {
            // Returns empty when compression is ignored; the same happens when every partition is
            // NONE, since no group is formed.
            if (Formater.Options.IgnoreDataCompression)
            {
                return string.Empty;
            }
            StringBuilder s = new StringBuilder();
            Dictionary<string, List<int>> dataCompressionToPartitions = 
                new Dictionary<string, List<int>>();

            // Example: partitions 1 and 2 with PAGE and partition 3 with NONE group to PAGE -> [1,
            // 2]. With needPartitionNumber set, covering 2 of 3 partitions gives "DATA_COMPRESSION
            // = PAGE ON PARTITIONS (1, 2)". If all three were PAGE, the result would be
            // "DATA_COMPRESSION = PAGE".
            foreach (Sql2008Partition partition in this.objects.Values)
            {
                string dc = partition.DataCompression.ToUpperInvariant();
                if (!dc.Equals("NONE"))
                {
                    if (dataCompressionToPartitions.ContainsKey(dc))
                    {
                        dataCompressionToPartitions[dc].Add(partition.PartitionNumber);
                    }
                    else
                    {
                        List<int> partitionNumbers = new List<int>();
                        partitionNumbers.Add(partition.PartitionNumber);
                        dataCompressionToPartitions.Add(dc, partitionNumbers);
                    }
                }
            }

            if (dataCompressionToPartitions.Count > 0)
            {
                int cntr = 0;
                foreach (KeyValuePair<string, List<int>> kvp in dataCompressionToPartitions)
                {
                    string strpartitionNumbers = string.Empty;
                    foreach (int p in kvp.Value)
                    {
                        if (string.IsNullOrEmpty(strpartitionNumbers))
                        {
                            strpartitionNumbers = p.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            strpartitionNumbers = string.Format(
                                CultureInfo.InvariantCulture,
                                "{0}, {1}", strpartitionNumbers, p);
                        }
                    }

                    // Partition lists appear when at least two different compressions are present
                    // or some partitions stay uncompressed; otherwise the setting is written for the whole index.
                    if (needPartitionNumber && (dataCompressionToPartitions.Count >= 2 ||
                        kvp.Value.Count < this.objects.Count))
                    {
                        s.AppendFormat("{0}DATA_COMPRESSION = {1} ON PARTITIONS ({2})",
                            formater.Tab, kvp.Key, strpartitionNumbers);
                    }
                    else
                    {
                        s.AppendFormat("{0}DATA_COMPRESSION = {1}",
                            formater.Tab, kvp.Key);
                    }
                    // A comma goes between groups but not after the last one.
                    if (cntr != dataCompressionToPartitions.Count - 1)
                    {
                        s.Append(", ");
                    }

                    cntr++;
                }
            }

            return s.ToString();
        }
        #endregion
    }
}
