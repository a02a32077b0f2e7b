/*
 * Offers primary XML index hints for one named table, optionally narrowed to one column.
 * ChangeDbDescription stores the description and calls Update. Update snapshots and clears the
 * hints, and AddNewHints refills them from the table's XML indexes. An event is then raised unless
 * both lists are empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class PrimaryXmlIndexDataSource : HintDataSource
    {
        private readonly Autocomplete m_autoComplete;
        private readonly ObjectName m_tableName;
        private readonly string m_columnName;
        
        private DbDescription m_dbDescription;


        public PrimaryXmlIndexDataSource(Autocomplete autoComplete, ObjectName tableName, string columnName)
        {
            m_autoComplete = autoComplete;
            m_tableName = tableName;
            m_columnName = columnName;
        }

        /// <summary>
        /// Returns null; the hints have been rebuilt by the time it returns.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;
            Update();
            return null;
        }

        private void Update()
        {
            List<IHint> oldHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            if (oldHints.Count > 0 || Hints.Count > 0)
                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>(Hints));
        }

        private void AddNewHints()
        {
            global::SelsaRen.Common.Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableName, m_dbDescription, m_autoComplete);
            if (null == scripting)
                return;

            // The object must be an Sql2005Table; any other table type yields no hints.
            Sql2005Table table =
                SqlObjectHelper.FindSqlObject(m_tableName, scripting, SqlTypes.Table) as Sql2005Table;
            if (null == table)
                return;

            // XML indexes are loaded on the scripting before table.XmlIndexes is read.
            ReloadOnDemandHelper.LoadXmlIndexes(scripting);
            foreach (SqlSubObject subObject in table.XmlIndexes)
            {
                // Sub-objects that are not Sql2005XmlIndex, and XML indexes that are not primary,
                // are skipped.
                Sql2005XmlIndex index = subObject as Sql2005XmlIndex;
                if (null != index && index.IsPrimary)
                {
                    // A null or empty column name keeps every primary XML index; otherwise only
                    // indexes on that column are kept.
                    if (!string.IsNullOrEmpty(m_columnName))
                    {
                        // The comparison follows the database's case rule, e.g. "Doc" matches
                        // "DOC" in a case-insensitive database but not in a case-sensitive one.
                        if (!string.Equals(m_columnName, index.ColumnName, CommonHelper.IsCaseInsensitiveDb(m_dbDescription)
                                                                               ? StringComparison.OrdinalIgnoreCase
                                                                               : StringComparison.Ordinal))
                        {
                            continue;
                        }
                    }
					
                    Hints.Add(new XmlIndexHint(m_dbDescription, index, this, /*bigHintValue:*/ null));
                }
            }
        }
    }
}
