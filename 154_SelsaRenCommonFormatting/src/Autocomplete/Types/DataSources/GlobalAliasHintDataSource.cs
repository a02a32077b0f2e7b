/*
 * Offers the global aliases defined for the current server and database as hints pointing at the
 * object each alias names. ChangeDbDescription stores the description and calls Update. Update
 * discards every old hint and rebuilds through AddNewHints, reporting the old list as Deleted and
 * the new one as Added.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class GlobalAliasHintDataSource : HintDataSource
    {
        #region Fields

        readonly Autocomplete m_autoComplete;
        DbDescription m_dbDescription;

        #endregion

        #region Constructors

        public GlobalAliasHintDataSource(Autocomplete autoComplete)
        {
            m_autoComplete = autoComplete;
        }

        #endregion

        #region Methods

        /// <summary>
        /// GlobalAliasHintDataSource turns this base-class flag off.
        /// </summary>
        internal override bool ShowObjectScript => false;

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }


        void AddNewHints()
        {
            // With no database selected the list stays empty, so Update reports only deletions.
            if (m_dbDescription == null)
            {
                return;
            }

            // Caches one MetadataHelper per scripting so aliases in the same database share it
            // during this rebuild.
            Dictionary<Scripting.Scripting, MetadataHelper> helpers = new Dictionary<Scripting.Scripting, MetadataHelper>();

            foreach (KeyValuePair<GlobalAliasKey, string> alias in m_autoComplete.GlobalAliases.GetAliases(m_dbDescription.ServerName, m_dbDescription.Name))
            {
                ObjectName objectName = new ObjectName();
                objectName.SchemaName = alias.Key.Schema;
                objectName.Name = alias.Key.Name;

                // Views are searched only when table member lists are enabled; otherwise an alias
                // that names a view finds nothing.
                SqlTypes searchedTypes = m_autoComplete.Options.ShowTableMemberLists ? SqlTypes.Table | SqlTypes.View : SqlTypes.Table;
                SqlObject sqlObject = SqlObjectHelper.FindSqlObject(objectName, m_dbDescription, m_autoComplete, helpers, searchedTypes);

                // Aliases whose object cannot be found are skipped.
                if (sqlObject != null)
                {
                    Hints.Add(new GlobalAliasHint(alias.Value, sqlObject, m_dbDescription, this));
                }
            }
        }

        void Update()
        {
            var oldHints = new System.Collections.Generic.List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();

            if (oldHints.Count > 0 || Hints.Count > 0)
            {
                // The added list is a copy, and no events are raised when the list was empty
                // before and after.
                GenerateUpdateEvents(new System.Collections.Generic.List<IHint>(), oldHints, new System.Collections.Generic.List<IHint>(Hints));
            }
        }

        #endregion
    }
}
