/*
 * Offers every index in the current database as a hint. ChangeDbDescription stores the description
 * and calls Update. Update drops the whole old list and rebuilds it through AddNewHints, which
 * walks each table and each view. The old hints are reported as Deleted and the new ones as Added,
 * so unchanged indexes come back as new hint objects.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class AllIndexHintDataSource : HintDataSource
    {
        #region Fields

        readonly Autocomplete m_autoComplete;
        DbDescription m_dbDescription;
        private const string DEFAULT_SCHEMA = "dbo";

        #endregion

        #region Constructors

        public AllIndexHintDataSource(Autocomplete autoComplete)
        {
            m_autoComplete = autoComplete;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does the rebuild before returning, so it hands back no wait handle.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }


        void AddNewHints()
        {
            // No object name is passed because the whole database is wanted. With no scripting for
            // this description, no hints are added, and Update still reports any old hints as
            // deleted.
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(null, m_dbDescription, m_autoComplete);

            if (scripting == null)
            {
                return;
            }

            //load indexes
            ReloadOnDemandHelper.LoadIndexes(scripting);

            //tables
            foreach (SqlTable table in scripting.Tables)
            {
                //indexes
                foreach (SqlIndex index in table.Indexes)
                {
                    // Relies on the LoadIndexes call above having filled the index lists before
                    // they are read here.
                    Hints.Add(new IndexHint(m_dbDescription, index, this));
                }
            }

            //views
            foreach (SqlView view in scripting.Views)
            {
                //indexes
                foreach (SqlIndex index in view.Indexes)
                {
                    Hints.Add(new IndexHint(m_dbDescription, index, this));
                }
            }
        }


        void Update()
        {
            var oldHints = new System.Collections.Generic.List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();

            // Events are skipped only when the list was empty both before and after. The added
            // list is a copy, so later clears of Hints do not change what listeners received.
            if (oldHints.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new System.Collections.Generic.List<IHint>(), oldHints, new System.Collections.Generic.List<IHint>(Hints));
            }
        }

        #endregion
    }
}
