using System.Collections.Generic;
using System.Collections;
using System.IO;
using SelsaRen.Diff.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using System.Globalization;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	/// <summary>
	/// Represents list of script actions in project
	/// </summary>
	public class ScriptActionsList : IEnumerable
	{
		#region Properties

		/// <summary>
		/// List of actions
		/// </summary>
		public Dictionary<string, ScriptAction> List
		{
			// Exposes the live dictionary, so callers can add or remove actions without going
			// through the de-duplication in AddScriptAction.
			get { return list; }
		}

		/// <summary>
		/// List of actions
		/// </summary>
		private Dictionary<string, ScriptAction> list = new Dictionary<string, ScriptAction>();

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator over the actions
		/// </summary>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return list.Values.GetEnumerator();
		}
		#endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public ScriptActionsList()
        {
        }

        #endregion Construction

		#region Internal methods

		/// <summary>
		/// Add action to actions list
		/// </summary>
		/// <param name="action">action to add</param>
		/// <returns>true if action is successfully added to list</returns>
		public bool AddScriptAction(ScriptAction action)
		{
			if (action == null)
				return false;
			// Keyless actions cannot be de-duplicated and are dropped without error.
			if (string.IsNullOrEmpty(action.Key))
				return false;

			//detect if need to change creation to alter
			bool noNeedAddAction;
			var res = this.Contains(action, out noNeedAddAction);
			// When a create is already queued for a foreign key, a later disable for it is
			// absorbed and still reported as success.
			if (!noNeedAddAction)
			{
				if (res)
				{
					// On a key clash a source action replaces the stored one, while a destination
					// action leaves the existing entry and reports failure.
					if (!action.InSource)
						return false;
					list.Remove(action.Key);
				}
				list.Add(action.Key, action);
			}
			return true;
		}

		/// <summary>
		/// remove action
		/// </summary>
		public void RemoveActionsByObject(SqlSubObject subObject)
		{
			// Only foreign keys and references yield a non-empty key here; for any other sub
			// object the empty key matches nothing in the list.
			var actionKey = ScriptAction.BuildKeyForForeignReference(subObject);
			if (list.ContainsKey(actionKey))
			{
				list.Remove(actionKey);
			}
		}

		/// <summary>
		/// find if action exists in list
		/// </summary>
		/// <param name="action">input action</param>
		/// <param name="noNeedAddAction">no need to adding cration fk, because  exists alter action instaed</param>
		/// <returns>true if action exists</returns>
		public bool Contains(ScriptAction action, out bool noNeedAddAction)
		{
			noNeedAddAction = false;
			//first consider the action changed the key
			ScriptAction scrAction;
			list.TryGetValue(action.Key, out scrAction);
			if (scrAction != null)
			{
				if (scrAction.SubObject != null)
				{
					if ((scrAction.SubObject is SqlReference || scrAction.SubObject is SqlForeignKey))
					{
						//need no create instead of alter
						if (scrAction.ActionType == ScriptActionType.DisableNocheckUncheck && action.ActionType == ScriptActionType.Create)
						{
							// A queued disable is discarded when a create for the same foreign key
							// arrives, since the create supersedes it; returning false lets the
							// caller add the create.
							list.Remove(action.Key);
							return false;
						}
					}
				}
				if (scrAction.SubObject != null)
				{
					if ((scrAction.SubObject is SqlReference || scrAction.SubObject is SqlForeignKey))
					{
						//need no add to list-only changed one
						if (scrAction.ActionType == ScriptActionType.Create && action.ActionType == ScriptActionType.DisableNocheckUncheck)
						{
							// The reverse case: an existing create already covers the foreign key,
							// so the disable must not be added.
							noNeedAddAction = true;
						}
					}
				}

				if (!noNeedAddAction)
					return true;
			}
			//the fks which consider only are for second case: shows that table of sys object is create with fk
			var actualFk = action.SubObject as SqlForeignKey;
			SqlReference actualRef;
			if (actualFk != null)
			{
				var key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", actualFk.FKTable.QualifiedName, 
                                        actualFk.RefTable.QualifiedName, actualFk.Name);
				foreach (var item in list.Values)
				{
					var fk = item.SubObject as SqlForeignKey;
					if (fk != null)
					{
						var key1 = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName,
                                                 fk.RefTable.QualifiedName, fk.Name);
						if (key == key1)
						{
							return true;
						}
					}
					actualRef = item.SubObject as SqlReference;
					if (actualRef != null)
					{
						// This format call omits the invariant culture used by the other key
						// builders.
						var key1 = string.Format("FK{0}-{1}-{2}", actualRef.FKTable.QualifiedName, actualRef.RefTable.QualifiedName, actualRef.Name);
						if (key == key1)
						{
							return true;
						}
					}
				}
			}
			//the fks which consider only are for second case: shows that table of sys object is create with fk
			actualRef = action.SubObject as SqlReference;
			if (actualRef != null)
			{
				var key1 = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", actualRef.FKTable.QualifiedName, 
                                        actualRef.RefTable.QualifiedName, actualRef.Name);
				foreach (ScriptAction scriptAction in list.Values)
				{
					var fk = scriptAction.SubObject as SqlForeignKey;
					if (fk != null)
					{
						var key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName, 
                                                fk.RefTable.QualifiedName, fk.Name);
						if (key1 == key)
						{
							return true;
						}
					}
					actualRef = scriptAction.SubObject as SqlReference;
					if (actualRef != null)
					{
						var key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", actualRef.FKTable.QualifiedName,
                                                actualRef.RefTable.QualifiedName, actualRef.Name);
						if (key1 == key)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// add an action to the list
		/// </summary>
		/// <param name="catalogObject">root object</param>
		/// <param name="sqlObject">wich contains</param>
		/// <param name="subObject">wich contains</param>
		/// <param name="actionType">action type - (create,delete) etc</param>
		/// <param name="inSource">is source or not</param>
		public bool AddScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject, ScriptActionType actionType, bool inSource)
		{
			var newItem = new ScriptAction(catalogObject, sqlObject, subObject, actionType, inSource);
			return AddScriptAction(newItem);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// script actions list
		/// </summary>
		/// <returns>true if output is success</returns>
		public bool Script(StreamWriter scriptStream)
		{
			//iterate actions in the order they are stored
			ScriptAction action;

			// Dictionary enumeration order is not guaranteed to be insertion order in general, and
			// removals followed by adds can reuse freed slots, so script order should not be
			// assumed.
			foreach (var item in list.Values)
			{
				action = item as ScriptAction;
				// Order zero keeps each parent's own order; the per-action result is ignored and
				// the method always reports success.
				action.Script(scriptStream, 0);
			}
			return true;
		}
		#endregion
	}

    /// <summary>
    /// Provides a warning detection for objects
    /// </summary>
    internal abstract class WarningDetector
    {
        /// <summary>
        /// Detects warnings for the specified object
        /// </summary>
        /// <param name="obj">Object for which to detect the warnings</param>
        /// <returns>True if the detection succeeded and false otherwise</returns>
        internal static bool DetectWarnings(CatalogObject obj)
        {
            // With nothing to inspect, detection counts as successful.
            if (obj == null || obj.CurrentProject == null)
                return true;

            DetectWarningsObject(obj, obj.CurrentProject);

            switch (obj.ObjectClass)
            {
                case SqlObjClass.Procedure:
                    // Procedures return directly so that a natively compiled procedure that cannot
                    // be created can report failure to the caller.
                    return DetectWarningsProcedure(obj, obj.CurrentProject);
                case SqlObjClass.Table:
                    DetectWarningsTable(obj as CatalogTable, obj.CurrentProject);
                    break;
                case SqlObjClass.Trigger:
                    DetectWarningsTrigger(obj, obj.CurrentProject);
                    break;
                case SqlObjClass.User_datatype:
                    DetectWarningsDataType(obj, obj.CurrentProject);
                    break;
                case SqlObjClass.Synonym:
                    DetectWarningsSynonym(obj, obj.CurrentProject);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Warnings detection for object
        /// </summary>
        /// <param name="obj">Input catalog object</param>
        /// <param name="currentProject">Current project</param>
        private static void DetectWarningsObject(CatalogObject obj, CoreProject currentProject)
        {
            //when target is 2000 and object is a CLR object
            if (currentProject.DestinationDatabase.DbVersion < (int)DbVersions.Sql2005 && currentProject.DestinationDatabase.DbVersion != (int)DbVersions.SqlAzureV11 
                && currentProject.DestinationDatabase.DbVersion != (int)DbVersions.SqlAzureV12 && obj.InSource 
                && obj.SqlObjectSource is ISql2005AssemblyModule)
                currentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, obj.SqlObjectSource.Name, obj.SqlObjectSource);

            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    // Extended properties only warn when the options would actually script them.
                    if (obj.SqlObjectSource.ExProperties.Count > 0 && !obj.SqlObjectSource.Formater.Options.IgnoreExtendedProperties)
                        currentProject.Warnings.Add(WarningType.CannotSyncExtPropertiesToAzure, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                    if (obj.SqlObjectSource is ISql2005AssemblyModule)
                        currentProject.Warnings.Add(WarningType.CannotSyncClrToAzure, SqlHelper.BuildQualifiedName(obj.SqlObjectSource.Owner, obj.SqlObjectSource.Name), obj.SqlObjectSource);
                    if (!CompatibilityHelper.IsTypeAzureCompatible(obj.SqlObjectSource.ObjectClass))
                        currentProject.Warnings.Add(WarningType.CannotSyncObjectToAzure, SqlHelper.SqlObjClassFullName(obj.SqlObjectSource.ObjectClass).ToLower(), 
                            obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                    var commentedObj = obj.SqlObjectSource as ISqlCommentedObject;
                    // Procedures are excluded because DetectWarningsProcedure raises its own
                    // encryption warning for them.
                    if (commentedObj != null && commentedObj.IsEncripted && !(obj.SqlObjectSource is SqlProcedure))
                        currentProject.Warnings.Add(WarningType.EncryptedObjectIsNotSupportedInAzure, obj.SqlObjectSource.QualifiedName, obj.SqlObjectSource);
                }
            }
        }

        /// <summary>
        /// Warnings detection for a datatypes
        /// </summary>
        /// <param name="obj">Input catalog object</param>
        /// <param name="currentProject">Current project</param>
        internal static void DetectWarningsDataType(CatalogObject obj, CoreProject currentProject)
        {
            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    // The as-cast result is used without a null check, so this path assumes the
                    // source object is a SqlDataType.
                    var sqlDType = obj.SqlObjectSource as SqlDataType;
                    // A zero id means nothing is bound; only a bound rule or default produces a
                    // warning.
                    if (sqlDType.BoundRuleId != 0)
                        currentProject.Warnings.Add(WarningType.RuleCannotBeBoundIsNotSupportedInAzure, sqlDType.BoundRule.Name, ((SqlObject)sqlDType).QualifiedName, obj.SqlObjectSource);
                    if (sqlDType.BoundDefaultId != 0)
                        currentProject.Warnings.Add(WarningType.DefaultCannotBeBoundIsNotSupportedInAzure, sqlDType.BoundDefault.Name, ((SqlObject)sqlDType).QualifiedName, obj.SqlObjectSource);
                }
            }
        }

        /// <summary>
        /// Warnings detection for stored procedures
        /// </summary>
        /// <param name="obj">Input catalog object</param>
        /// <param name="currentProject">Current project</param>
        /// <returns>True if the detection succeeded and false otherwise</returns>
        internal static bool DetectWarningsProcedure(CatalogObject obj, CoreProject currentProject)
        {
            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    var sqlProc = obj.SqlObjectSource as SqlProcedure;
                    if (sqlProc.IsEncripted)
                        currentProject.Warnings.Add(WarningType.WithEncryptionProcIsNotSupportedInAzure, ((SqlObject)sqlProc).QualifiedName, obj.SqlObjectSource);
                }
            }
            //if target is lower then compatibility level 120 (2014) and memory optimized procedures are marked in the diff
            if (currentProject.DestinationDatabase.DbVersion < (int)DbVersions.Sql2014 && obj.InSource)
            {
                var sqlProc = obj.SqlObjectSource as Sql2014Procedure;
                if (sqlProc != null && sqlProc.UsesNativeCompilation)
                {
                    currentProject.Warnings.Add(WarningType.NativelyCompiledProcedureIsNotSupported, sqlProc.QualifiedName, obj.SqlObjectSource);
                    return false;
                }
            }
            if (obj.InBoth)
            {
                var sqlProcS = obj.SqlObjectSource as Sql2014Procedure;
                var sqlProcD = obj.SqlObjectDestination as Sql2014Procedure;
                //if procedure native compilation option does not have the same value in both databases
                if (sqlProcS != null && sqlProcD != null)
                {
                    // Native compilation cannot be switched on an existing procedure, so a
                    // mismatch between sides is only warned about.
                    if (sqlProcS.UsesNativeCompilation != sqlProcD.UsesNativeCompilation)
                    {
                        currentProject.Warnings.Add(WarningType.NativelyCompiledProcedureCannotBeSynchronized, sqlProcS.QualifiedName, obj.SqlObjectSource);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Warnings detection for the triggers
        /// </summary>
        /// <param name="obj">Input catalog object</param>
        /// <param name="currentProject">Current project</param>
        internal static void DetectWarningsTrigger(CatalogObject obj, CoreProject currentProject)
        {
            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    var sqlTrigger = obj.SqlObjectSource as SqlTrigger;
                    if (sqlTrigger.IsNotForReplication)
                        currentProject.Warnings.Add(WarningType.NotForReplicationTriggerIsNotSupportedInAzure, ((SqlObject)sqlTrigger).QualifiedName, obj.SqlObjectSource);
                }
            }
        }

        /// <summary>
        /// Warnings detection for synonyms
        /// </summary>
        /// <param name="obj">Input catalog object</param>
        /// <param name="currentProject">Current project</param>
        internal static void DetectWarningsSynonym(CatalogObject obj, CoreProject currentProject)
        {
            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                if (obj.InSource)
                {
                    var sqlSynonym = obj.SqlObjectSource as Sql2005Synonym;
                    //if there are 4 '.' it's a 4 part name 
                    if (sqlSynonym.BaseObjectName != null && sqlSynonym.BaseObjectName.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries).Length >= 4)
                        currentProject.Warnings.Add(WarningType.FourPartNameForSynonymIsNotSupportedInAzure, ((SqlObject)sqlSynonym).QualifiedName, obj.SqlObjectSource);
                }
            }
        }

        /// <summary>
        /// Warnings detection for a tables
        /// </summary>
        /// <param name="table">Input catalog table object</param>
        /// <param name="currentProject">Current project</param>
        private static void DetectWarningsTable(CatalogTable table, CoreProject currentProject)
        {
            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                if (table.InSource)
                {
                    var sqlTable = table.SqlObjectSource as SqlTable;
                    foreach (SqlColumn col in sqlTable.Columns)
                    {
                        if (col.IsRowGuidCol)
                            currentProject.Warnings.Add(WarningType.RowGuidColumnIsNotSupportedInAzure, col.QualifiedName, table.QualifiedName1, table.SqlObjectSource);
                        var sql2005Column = col as Sql2005Column;
                        if (sql2005Column != null && sql2005Column.XmlCollectionId != 0)
                            currentProject.Warnings.Add(WarningType.XmlSchemaCollectionIsNotSupportedInAzure, sql2005Column.XmlCollectionName, col.QualifiedName, table.SqlObjectSource);
                    }
                    // Indexes are only checked here for tables new to the destination; indexes of
                    // tables present on both sides are checked where the index pairs are compared.
                    if (table.InSourceOnly && !currentProject.Options.IgnoreIndexes)
                        foreach (SqlIndex srcIndex in sqlTable.Indexes)
                            DetectWarningsIndex(srcIndex, null, table);
                }
            }
        }

        /// <summary>
        /// Detects the warnings for the specified index
        /// </summary>
        /// <param name="srcIndex">Source index object</param>
        /// <param name="destIndex">Destination index object</param>
        /// <param name="table">Catalog object for the table</param>
        internal static void DetectWarningsIndex(SqlIndex srcIndex, SqlIndex destIndex, CatalogTable table)
        {
            var currentProject = table.CurrentProject;
            if (currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV11 || currentProject.DestinationDatabase.DbVersion == (int)DbVersions.SqlAzureV12)
            {
                // A fill factor of zero means the default, so only an explicit value is warned
                // about.
                if (srcIndex.FillFactor > 0)
                    currentProject.Warnings.Add(WarningType.FillFactorForIndexIsNotSupportedInAzure, srcIndex.QualifiedName, table.SqlObjectSource);
                if (srcIndex.IsPadIndex)
                    currentProject.Warnings.Add(WarningType.PadIndexForIndexIsNotSupportedInAzure, srcIndex.QualifiedName, table.SqlObjectSource);
                var index = srcIndex as Sql2012Index;
                if (index != null && index.IsColumnstoreIndex)
                    currentProject.Warnings.Add(WarningType.ColumnstoreIndexIsNotSupportedInAzure, index.QualifiedName, table.SqlObjectSource);
            }
        }
    }
}
