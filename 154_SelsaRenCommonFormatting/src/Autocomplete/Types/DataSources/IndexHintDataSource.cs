/*
 * Offers the indexes of one named table as hints. ChangeDbDescription stores the description and
 * calls Update. Update clears the list, rebuilds it through AddNewHints and reports the old hints
 * as Deleted and the new ones as Added.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class IndexHintDataSource : HintDataSource
    {
        #region Fields

        readonly Autocomplete m_autoComplete;
        readonly ObjectName m_tableName;
        DbDescription m_dbDescription;

        #endregion

        #region Constructors

        public IndexHintDataSource(Autocomplete autoComplete, ObjectName tableName)
        {
            m_autoComplete = autoComplete;
            m_tableName = tableName;
        }
        #endregion

        #region Methods

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }


        void AddNewHints()
        {
            // The list stays empty without a table name, or when the scripting or a table of that
            // name cannot be found. Views are not searched.
            if(m_tableName == null)
            {
                return;
            }

            //find table
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableName, m_dbDescription, m_autoComplete);

            if (scripting == null)
            {
                return;
            }

            SqlTable table = SqlObjectHelper.FindSqlObject(m_tableName, scripting, SqlTypes.Table) as SqlTable;

            if (table == null)
            {
                return;
            }

            //load indexes
            ReloadOnDemandHelper.LoadIndexes(scripting);

            //indexes
            foreach (SqlIndex index in table.Indexes)
            {
                // Relies on LoadIndexes above, which runs only after the table is found.
                Hints.Add(new IndexHint(m_dbDescription, index, this));
            }
        }

        void Update()
        {
            var oldHints = new List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();

            // No events are raised when the list was empty before and after; the added list is a
            // copy of Hints.
            if (oldHints.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>(Hints));
            }
        }

        #endregion
    }
}
