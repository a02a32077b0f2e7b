/*
 * Base view model for an object-filter options page: it tracks which SQL objects, schemas and
 * object types are excluded, and whether the user has changed them. Init(session) must be called
 * first. It stores the session and takes the database model from the session's link info when
 * there is any. It then lets the subclass fill SqlObjects and both exclusion lists, and snapshots
 * that state as the baseline. HasModification compares the current state with that snapshot.
 * SaveSettings either saves through the subclass's UpdateModel and takes a new snapshot, or puts
 * the snapshot back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public abstract class FilterViewModel
    {
        #region Private fields

        private List<string> m_excludedSchemas = new List<string>();
        private List<string> m_excludedTypes = new List<string>();
        public List<string> m_schemas = new List<string>();
        /// <summary>
        /// Baseline lists from the last SetInitState, used both to detect changes and to restore on
        /// discard.
        /// </summary>
        private List<string> m_initSchemas = new List<string>();
        private List<string> m_initTypes = new List<string>();

        /// <summary>
        /// Each SQL object as it was at the last SetInitState, together with its Checked flag at
        /// that moment.
        /// </summary>
        private readonly List<FilterInfoModel> m_initState = new List<FilterInfoModel>();

        #endregion//Private fields

        #region Properties

        public MsSQLConnectionInfo CurrentSession { get; private set; }
        public DatabaseModel DatabaseModel { get; set; } = DatabaseModel.Dedicated;

        public List<string> ExcludedSchemas
        {
            get => m_excludedSchemas;
            set
            {
                m_excludedSchemas = value;
                // Raised on every assignment with a null sender and null args, even when the same
                // list is assigned again.
                ExcludedSchemasChanged?.Invoke(null, null);
            }
        }

        public List<string> ExcludedTypes
        {
            get => m_excludedTypes;
            set
            {
                m_excludedTypes = value;
                ExcludedTypesChanged?.Invoke(null, null);
            }
        }

        public BindingList<FilterInfoModel> SqlObjects { get; private set; } = new BindingList<FilterInfoModel>();

        public virtual bool ShowImportExport { get => false; }

        public virtual bool ShowRepoTab { get; set; } = default;
        #endregion//Properties

        #region Events

        public EventHandler ExcludedSchemasChanged;
        public EventHandler ExcludedTypesChanged;

        #endregion//Events

        #region Public methods

        /// <summary>
        /// Overridable hook; the base class treats no object as globally excluded.
        /// </summary>
        public virtual bool CheckIfObjectExcludedGlobally(FilterInfoModel sqlObject)
        {
            return false;
        }

        public abstract void UpdateModel();
        public void Init(MsSQLConnectionInfo currentSession)
        {
            CurrentSession = currentSession;
            // Runs before the subclass Init so that the subclass already sees the right database
            // model.
            DatabaseModel = GetDatabaseModel();
            Init();
            SetInitState();
        }

        private DatabaseModel GetDatabaseModel()
        {
            // Without link info the current value is kept, which is Dedicated unless it was set
            // earlier.
            if (CurrentSession.GetLinkInfo() != null)
                return CurrentSession.GetLinkInfo().DatabaseInfo.DatabaseModel;

            return DatabaseModel;
        }

        public abstract void Init();

        /// <summary>
        /// True if any object counts as changed against the snapshot, or if any schema or type was
        /// added to or removed from the exclusion lists.
        /// </summary>
        public bool HasModification()
        {
            var changedConnections = GetChangedObjects();
            var changedTypes = GetChangedObjectTypes();
            if ((changedConnections.Any() || changedTypes.Any()))
            {
                return true;
            }
            return false;
        }

        public void SaveSettings(DialogResult result)
        {
            // Yes saves and makes the saved state the new baseline; No restores the baseline; any
            // other result, such as Cancel, leaves pending edits as they are.
            if (result == DialogResult.Yes)
            {
                UpdateModel();
                SetInitState();
            }
            else if (result == DialogResult.No)
            {
                // Objects that GetChangedObjects reports have their Checked flag inverted back.
                GetChangedObjects().ForEach(x => { x.Checked = !x.Checked; });
                // The properties are given the baseline list objects themselves, so they refer to
                // the same lists until the next SetInitState.
                ExcludedTypes = m_initTypes;
                ExcludedSchemas = m_initSchemas;
            }
        }

        public virtual void Export(string path)
        {
        }

        public virtual void Import(string path)
        {
        }

        public static DialogResult ShowSaveSettingsDialog(List<string> databases)
        {
            // With no databases there is nothing to ask about, so the answer is No without a
            // prompt.
            if (!databases.Any()) return DialogResult.No;

            CurrentSessionHelper.Instance.OptionsChanged = true;
            // Names are deduplicated and joined, so ["A","B","A"] becomes "A,B" in the question.
            var joinedDb = string.Join(",", databases.Distinct());
            return MetroMessage.Question(null, string.Format(GUIStrings.SAVE_CHANGES_MADE_AGAINST_DB, joinedDb),
                MessageBoxButtons.YesNoCancel);
        }

        #endregion//Public methods

        #region Protected methods

        protected List<FilterInfoModel> GetChangedObjects()
        {
            // Keeps each current object that SQLObjectDifferenceComparer matches against a
            // snapshot entry; if SqlObjects is null, the result is an empty list.
            return SqlObjects?.Intersect(m_initState, new SQLObjectDifferenceComparer()).ToList() ?? new List<FilterInfoModel>();
        }
        protected void SetInitState()
        {
            // Clears the previous baseline so that repeated calls do not pile up old entries.
            m_initState.Clear();
            foreach (var item in SqlObjects)
                m_initState.Add(new FilterInfoModel(item, item.Checked));

            // The baseline lists come from Clone of the current exclusion lists.
            m_initSchemas = ExcludedSchemas.Clone();
            m_initTypes = ExcludedTypes.Clone();
        }


        #endregion//Protected methods

        #region Private methods

        /// <summary>
        /// Symmetric difference: current [a,b] against baseline [b,c] gives [a,c]. A null current
        /// list counts as no change.
        /// </summary>
        private List<string> GetChangedObjectTypes(List<string> excludedList, List<string> initList)
        {
            if (excludedList == null)
                return new List<string>();

            var diff = excludedList.Except(initList).ToList();
            diff.AddRange(initList.Except(excludedList).ToList());
            return diff;
        }
        private List<string> GetChangedObjectTypes()
        {
            // Schema and type differences go into one list; any entry in it makes HasModification
            // true.
            var types = GetChangedObjectTypes(ExcludedSchemas, m_initSchemas);
            types.AddRange(GetChangedObjectTypes(ExcludedTypes, m_initTypes));
            return types;
        }

        #endregion//Private methods
    }
}
