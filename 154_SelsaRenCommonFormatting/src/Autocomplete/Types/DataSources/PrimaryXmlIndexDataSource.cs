/*
 * Lists the primary XML indexes of one table as hints, optionally narrowed to indexes on a given
 * column. ChangeDbDescription stores the description and rebuilds synchronously. Update swaps the
 * old hints for the new ones and raises events only when either list is non-empty.
 */
#region

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;
using System;
using System.Collections.Generic;
using System.Threading;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class PrimaryXmlIndexDataSource : HintDataSource
    {
        private readonly Autocomplete m_autoComplete;
        private readonly string m_columnName;
        private readonly ObjectName m_tableName;
        private DbDescription m_dbDescription;

        public PrimaryXmlIndexDataSource(Autocomplete autoComplete, ObjectName tableName, string columnName)
        {
            m_autoComplete = autoComplete;
            m_tableName = tableName;
            m_columnName = columnName;
        }

        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;

            Update();

            return null;
        }

        private void AddNewHints()
        {
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableName, m_dbDescription, m_autoComplete);
            if (scripting == null)
            {
                return;
            }

            // Only Sql2005Table objects are searched, so a table of another type yields no hints.
            var sqlObject = SqlObjectHelper.FindSqlObject(m_tableName, scripting,
                SqlTypes.Table) as Sql2005Table;
            if (sqlObject == null)
            {
                return;
            }

            // XML indexes are loaded on demand before the table's collection is read.
            ReloadOnDemandHelper.LoadXmlIndexes(scripting);
            foreach (SqlSubObject subObject in sqlObject.XmlIndexes)
            {
                var xmlIndex = subObject as Sql2005XmlIndex;
                // Secondary XML indexes and sub-objects of other types are skipped.
                if (xmlIndex == null || !xmlIndex.IsPrimary)
                {
                    continue;
                }

                // A null or empty column name means every primary XML index of the table is
                // offered.
                if (!string.IsNullOrEmpty(m_columnName))
                {
                    // When IsCaseInsensitiveDb reports true, "Col" matches "COL"; otherwise the
                    // names must match exactly by ordinal comparison.
                    if (!m_columnName.Equals(xmlIndex.ColumnName, CommonHelper.IsCaseInsensitiveDb(m_dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        continue;
                    }
                }

                Hints.Add(new XmlIndexHint(m_dbDescription, xmlIndex, this, null));
            }
        }

        private void Update()
        {
            var refHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            if (refHints.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new List<IHint>(), refHints, new List<IHint>(Hints));
            }
        }
    }
}
