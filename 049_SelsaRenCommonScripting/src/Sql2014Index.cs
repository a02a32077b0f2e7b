/*
 * Builds SQL Server 2014 index objects: the factory overrides make the base class create Sql2014
 * partitions and index columns, and one method writes an index clause for a column list with name,
 * type, optional HASH keyword, columns and WITH options.
 */
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents Index for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// All properties which are XmlSerializable represents configuration for Index.
    /// Methods can be used to get an script of an Index.
    /// </summary>
    public class Sql2014Index : Sql2012Index, ISql2014IndexedConstraint
    {
        internal override Sql2008Partition CreatePartition()
        {
            return new Sql2014Partition();
        }

        internal override SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2014IndexColumn();
        }

        /// <summary>
        /// Writes the clause to the given writer and flushes it.
        /// </summary>
        internal bool ScriptHashIndexForColumnList(StreamWriter script)
        {
            var name = QualifiedName;
            // In Show mode with index names ignored and options not ignored, a name derived from
            // the columns replaces QualifiedName.
            if (Formater.Options.IgnoreIndexesName
                && Formater.Options.ScriptType == ObjectScriptType.Show
                && !Formater.Options.IgnoreOptions)
            {
                var sb = new System.Text.StringBuilder();
                int idx = 0;
                string first = string.Empty;
                // For columns A, B, C: first becomes "A" and sb holds "BC", giving idx_A_ followed
                // by the hash of "BC".
                foreach (SqlIndexColumn column in Columns)
                {
                    if (idx != 0)
                        sb.Append(column.Name);
                    else
                        first = column.Name;
                    ++idx;
                }

                name = string.Format(CultureInfo.InvariantCulture, "idx_{0}_{1}", first, Formater.SimpleHashOf(sb.ToString()));
            }

            // Whatever ScriptCheckBeforeCreate emits comes before the INDEX keyword.
            ScriptCheckBeforeCreate(script);
            script.Write("INDEX {0} ", name);

            script.Write(GetScriptIndexType());
            if (IsHashIndex)
            {
                script.Write("HASH ");
            }

            if (!String.IsNullOrEmpty(ColList))
                script.Write(" ({0})", ColList);

            string options = GetScriptIndexOptions();
            if (!String.IsNullOrEmpty(options))
                script.Write(String.Format(CultureInfo.InvariantCulture, "\r\n{0}WITH ({1})", Formater.Tab, options));

            script.Flush();

            // Every path returns true after flushing.
            return true;
        }

    }
}
