/*
 * Models one row of the commit page, built from the comparison result for a single object. The
 * constructor fills one or both name columns and the offered action from the change type. A
 * shared-model flag presets the action to Edit. Each switch case only fills ActionType while it is
 * still null, so that preset survives, except for new static data, which clears it first. Identity
 * for equality is the object path alone; other fields such as change type or action play no part.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlUI.Properties;
using System;

namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// Represents compare page object used to handle all compared objects
    /// </summary>
    public class CommitPageObject : IEquatable<CommitPageObject>, ICommitPageObject, IMappedObject
    {
        #region Constructors
        /// <summary>
        /// Backing field for ChangeType, read by the constructor's switch. Changing ChangeType
        /// later does not recompute the columns or ActionType.
        /// </summary>
        private ChangeType m_changeType;

        public CommitPageObject(bool markAsChecked, string path, string name, string schema, SqlObjClass objectType,
            ChangeType changeType, bool isSharedModel = false, bool hasScript = false, string editedBy = null, Guid migScriptGuid = default)
        {
            CheckedForProcessing = markAsChecked;
            ObjectPath = path;
            Name = name;
            Schema = schema;
            ObjectType = objectType;
            m_changeType = changeType;
            MigrationScriptGuid = migScriptGuid;
            ActionType = null;
            HasInsertScript = hasScript;
            EditedBy = editedBy;

            // Presetting Edit here makes each later "ActionType ??" keep Edit instead of the
            // per-change-type default.
            if (isSharedModel)
            {
                ActionType = SourceControlTool.ActionType.Edit;
            }

            // A change type with no case below leaves both columns null and keeps ActionType as
            // preset: Edit for a shared model, otherwise null.
            switch (m_changeType)
            {

                case ChangeType.Deleted:
                    DatabaseColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.Edit;
                    break;
                case ChangeType.New:
                    // New static data shows a "not linked" note in the database column. Clearing
                    // ActionType discards a shared-model preset, so the "??" on the next lines
                    // yields UpToDate even when isSharedModel is true.
                    if (objectType == SqlObjClass.StaticData)
                    {
                        DatabaseColumn = Resource.STATIC_DATA_TABLE_NOT_LINKED;
                        ActionType = null;
                    }

                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.UpToDate;
                    break;
                // Identical fills only the source control column and defaults to Edit. Moved fills
                // only the database column and defaults to UpToDate.
                case ChangeType.Identical:
                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.Edit;
                    break;
                case ChangeType.Moved:
                    DatabaseColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.UpToDate;
                    break;
                // Conflict and resolved-conflict cases show the name in both columns; unresolved
                // conflicts default to Conflict.
                case ChangeType.NameConflict:
                    DatabaseColumn = name;
                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.Conflict;
                    break;
                case ChangeType.ResolvedNameConflict:
                    DatabaseColumn = name;
                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.Edit;
                    break;
                case ChangeType.ResolvedContentConflict:
                    DatabaseColumn = name;
                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.UpToDate;
                    break;
                case ChangeType.ContentConflict:
                    DatabaseColumn = name;
                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.Conflict;
                    break;
                // Missing objects also appear in both columns but default to the Burnin action.
                case ChangeType.Missing:
                    DatabaseColumn = name;
                    SourceControlColumn = name;
                    ActionType = ActionType ?? SourceControlTool.ActionType.Burnin;
                    break;
            }
        }
        #endregion

        #region Implementation of IEquatable<CommitPageObject>

        public string Schema { get; set; }
        public string Name { get; set; }
        public SqlObjClass ObjectType { get; set; }
        public string ObjectPath { get; set; }
        public string EditedBy { get; set; }
        public ChangeType ChangeType
        {
            get { return m_changeType; }
            set { m_changeType = value; }
        }

        public bool HasInsertScript { get; set; }
        public Guid MigrationScriptGuid { get; set; }

        /// <summary>
        /// check if the item is checked for processing
        /// </summary>
        public bool CheckedForProcessing { get; set; }

        #region Columns
        /// <summary>
        /// If the compared objects are from database
        /// </summary>
        public string DatabaseColumn { get; set; }

        /// <summary>
        /// If the compared objects are from source control
        /// </summary>
        public string SourceControlColumn { get; set; }

        /// <summary>
        /// the action that can be made depending on selected object
        /// </summary>
        public ActionType? ActionType { get; set; }

        /// <summary>
        /// External script file contents
        /// </summary>
        public string ResolveScript { get; set; }

        /// <summary>
        ///  Stores the type of script resolution
        /// </summary>
        public string ResolutionType { get; set; }
        #endregion

        /// <summary>
        /// Takes the object to hash as a parameter and hashes only its ObjectPath, matching Equals.
        /// A null path throws.
        /// </summary>
        public int GetHashCode(CommitPageObject obj)
        {
            return obj.ObjectPath.GetHashCode();
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of ObjectPath only. Two rows with the same path but
        /// different change types count as equal. A null path on this instance or a null other
        /// throws.
        /// </summary>
        public bool Equals(CommitPageObject other)
        {
            return ObjectPath.Equals(other.ObjectPath);
        }
        #endregion
    }
}
