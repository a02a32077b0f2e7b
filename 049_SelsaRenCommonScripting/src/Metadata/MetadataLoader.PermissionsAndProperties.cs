/*
 * Loads follow-up metadata into objects that m_scripting already holds: trigger flags and events,
 * statistics, permissions, constraint-like row subobjects, extended properties, module bodies and
 * role memberships. Each reload method takes one or two readers from m_metadataSource and starts
 * progress with InitProgress. For every row it calls CheckCancel and IncrementProgress, finds the
 * target object by id and attaches the data, skipping rows whose target is not found. Failures are
 * traced through Logger and rethrown, and a finally block closes the reader.
 * ReloadExProperties2005 resolves trigger and constraint properties through GetRowSubObject, so
 * those results depend on which row subobjects m_scripting holds when it runs.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Properties;
using SqlTypes = System.Data.SqlTypes;

#endregion

namespace SelsaRen.Common.Scripting.Metadata
{
	public partial class MetadataLoader
    {
        #region Methods

		#region internal
        /// <summary>
        /// Runs two passes over one reader variable. The first pass copies the per-trigger flags,
        /// parent name and parent object onto SqlTrigger instances and passes each one to
        /// AddTrigger. The second pass appends event-type entries to triggers that can hold them,
        /// including DDL triggers that are not top objects.
        /// </summary>
        internal void ReloadTriggersMetadata2005()
        {
            // The method is skipped only when both switches are off, so enabling either trigger
            // loading or DDL trigger loading runs both passes.
            if ((FormatProvider.Options.LoadTriggers == false) && (FormatProvider.Options.Load[SqlObjClass.DDLTrigger] == false))
            {
                return;
            }

            // Light loading returns before any reader is opened, so no trigger flags or events are
            // set in that mode.
            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }


            InitProgress(Resources.RELOADTRIGGERSMETADATA, 1, 20);

            // Declared outside the try so the finally can close it; the same variable is reused
            // for the event reader in the second pass.
            DbDataReader r = null;
            try
            {
                r = m_metadataSource.Triggers;

                while (r.Read())
                {
                    // Called once per row, before any work on it. An exception from here goes
                    // through the catch, which traces and rethrows, and the finally still closes
                    // the reader.
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    // A direct unbox, so the column must come back as int; a DBNull or another
                    // numeric type throws InvalidCastException.
                    int id = (int)r[Triggers2005.TRIGGER_ID];

                    // The `as` cast yields null both for an unknown id and for a top object that
                    // is not a SqlTrigger, and either case skips the row.
                    SqlTrigger trigger = m_scripting.GetTopObjectById(id) as SqlTrigger;
                    if (trigger != null)
                    {
                        // Each int flag is true only for exactly 1; any other value, 0 included,
                        // gives false.
                        trigger.IsInsert = ((int)r[Triggers2005.IS_INSERT_TRIGGER] == 1);
                        trigger.IsUpdate = ((int)r[Triggers2005.IS_UPDATE_TRIGGER] == 1);
                        trigger.IsDelete = ((int)r[Triggers2005.IS_DELETE_TRIGGER] == 1);
                        // IsEnabled and IsDisabled both come from IS_DISABLED. A value of 0 gives
                        // enabled, a value of 1 gives disabled, and any other value leaves both
                        // false.
                        trigger.IsEnabled = ((int)r[Triggers2005.IS_DISABLED] == 0);
                        trigger.IsDisabled = ((int)r[Triggers2005.IS_DISABLED] == 1);
                        // Unboxing needs the exact column type: IS_INSTEAD_OF_TRIGGER must arrive as bit
                        // (bool), while the other flags arrive as int.
                        trigger.IsInsteadOfTrigger = (bool)r[Triggers2005.IS_INSTEAD_OF_TRIGGER];
                        // `as string` turns a DBNull parent name into null instead of throwing.
                        trigger.ParentQualifiedName = r[Triggers2005.PARENT_QUALIFIED_NAME] as string;
                        trigger.IsFirstInsert = ((int)r[Triggers2005.IS_FIRST_INSERT] == 1);
                        trigger.IsFirstDelete = ((int)r[Triggers2005.IS_FIRST_DELETE] == 1);
                        trigger.IsFirstUpdate = ((int)r[Triggers2005.IS_FIRST_UPDATE] == 1);
                        trigger.IsLastInsert = ((int)r[Triggers2005.IS_LAST_INSERT] == 1);
                        trigger.IsLastDelete = ((int)r[Triggers2005.IS_LAST_DELETE] == 1);
                        trigger.IsLastUpdate = ((int)r[Triggers2005.IS_LAST_UPDATE] == 1);
                        trigger.IsNotForReplication = ((int)r[Triggers2005.IS_NOT_FOR_REPLICATION] == 1);
                        // The parent is looked up among top objects only; when it is not loaded,
                        // Parent is set to null and the trigger is still registered.
                        trigger.Parent = m_scripting.GetTopObjectById((int)r[Triggers2005.PARENT_ID]);

                        // Registration happens after every flag and Parent are set, so AddTrigger
                        // sees a fully filled trigger.
                        AddTrigger(trigger);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadTriggersMetadata2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }

            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }

            // Progress restarts for the event pass, which reads a separate result set.
            InitProgress(Resources.RELOADTRIGGERSMETADATA, 1, 20);
            try
            {
                // Positional columns: 0 is the trigger id, 1 the column id, 2 the event name, and
                // 3 and 4 the first and last flags, which must be bit values.
                r = m_metadataSource.TriggersEvents;

                while (r.Read())
                {
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    int id = (int)r[0];

                    // Database-level DDL triggers are not found among top objects, so the
                    // DDLTrigger lookup is tried next; rows matching neither are skipped.
                    ISql2005TriggerWithEvents trigger = m_scripting.GetTopObjectById(id) as ISql2005TriggerWithEvents;
                    if (trigger == null)
                    {
                        trigger = m_scripting.GetObject(SqlObjClass.DDLTrigger, id) as ISql2005TriggerWithEvents;
                        if (trigger == null)
                        {
                            continue;
                        }
                    }

                    // A new event object is made for every row, so a trigger listed on several
                    // rows gets one AddEventType call per row.
                    Sql2005EventType et = CreateEventType200x();
                    et.ColumnId = (int)r[1];
                    et.Name = r[2] as string;
                    // Unlike the int flags of the first pass, these two columns are unboxed as
                    // bool, so they must arrive as bit.
                    et.EventIsFirst = (bool)r[3];
                    et.EventIsLast = (bool)r[4];
                    et.Formater = FormatProvider;

                    trigger.AddEventType(et);
                }
            }
            catch (Exception ex)
            {
                // The trailing "2" in the trace label tells the event pass apart from the flag
                // pass in the log.
                Logger.Trace("ReloadTriggersMetadata2005 2");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
        }

        /// <summary>
        /// Builds statistics from rows that each name one statistics column. The first row for a
        /// statistics name on a table or view creates the SqlStatistics, and every row, the first
        /// included, adds its column to it.
        /// </summary>
        internal void ReloadStatistics2005()
        {
            // Statistics belong only to tables and views, so loading is skipped when neither is
            // loaded.
            if ((FormatProvider.Options.LoadTables == false) && (FormatProvider.Options.LoadViews == false))
            {
                return;
            }

            InitProgress(Resources.RELOADSTATISTICS, 1, 20);

            DbDataReader r = null;
            try
            {
                r = m_metadataSource.Statistics;

                while (r.Read())
                {
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    // Positional columns: 0 is the owning object id, 2 the statistics name, 3 the
                    // statistics id, 4 the column name, 5 the column id and 6 the no-recompute
                    // flag.
                    int id = (int)r[0];
                    string statName = r[2] as string;

                    // Rows whose owner is not a loaded top object are skipped entirely.
                    SqlObject obj = m_scripting.GetTopObjectById(id);
                    if (obj != null)
                    {
                        SqlStatistics stats;

                        // Anything that is not a Table is treated as a view, and the `as SqlView`
                        // check skips other object kinds through continue.
                        if (obj.ObjectClass == SqlObjClass.Table)
                        {
                            SqlTable table = obj as SqlTable;

                            if (table == null)
                                continue;

                            // Statistics are keyed by name per table. For example, statistics
                            // "st1" over columns A and B come as two rows: the first creates "st1"
                            // with Id and NoRecompute and adds A, and the second finds it and only
                            // adds B, so Id and NoRecompute from later rows are ignored.
                            if (!table.Statistics.Contains(statName))
                            {
                                stats = new SqlStatistics();
                                stats.Name = statName;
                                stats.Id = (int)r[3];
                                stats.NoRecompute = (bool)r[6];

                                table.AddStatistics(stats);
                                // The same instance goes into both the statistics collection and
                                // the indexed collection, so a change made through one is seen
                                // through the other.
                                table.AddIndexed(stats);
                            }
                            else
                            {
                                stats = (SqlStatistics)table.Statistics[statName];
                            }
                        }
                        else
                        {
                            // Same create-or-reuse steps as the table branch, applied to the
                            // view's collections.
                            SqlView view = obj as SqlView;

                            if (view == null)
                                continue;

                            if (!view.Statistics.Contains(statName))
                            {
                                stats = new SqlStatistics();
                                stats.Name = statName;
                                stats.Id = (int)r[3];
                                stats.NoRecompute = (bool)r[6];

                                view.AddStatistics(stats);
                                view.AddIndexed(stats);
                            }
                            else
                            {
                                stats = (SqlStatistics)view.Statistics[statName];
                            }
                        }

                        // Formater and Parent are assigned on every row, including the rows that
                        // reuse an existing statistics object.
                        stats.Formater = FormatProvider;
                        stats.Parent = obj;
                        // Columns are appended in reader order, so the order of the result set
                        // decides the column order of the statistics.
                        stats.AddColumn((int)r[5], r[4] as string);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadStatistics2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
        }

        /// <summary>
        /// Returns collection object and scripting class by permission class
        /// </summary>
        /// <param name="permissionClass">Permission class</param>
        /// <param name="objectClass">Resolved object class</param>
        /// <returns>Object collection</returns>
        private ObjectsCollection GetSqlObjClassByPermissionClass(int permissionClass, out SqlObjClass objectClass)
        {
            // Two useful outcomes exist: a collection to index by id with objectClass left as All,
            // or null with a specific class for GetObject. Null with All means the caller cannot
            // resolve a target.
            objectClass = SqlObjClass.All;

            // For example, class 6 returns the types collection with objectClass All, while class
            // 25 returns null with objectClass Certificate.
            switch (permissionClass)
            {
                case 0: //Database
                    {
                        // ReloadPermissions2005 handles class 0 before calling here, so this
                        // branch only leaves the caller without a target.
                        return null;
                    }

                case 1: //Object
                    {
                        // Object-class permissions are looked up by major id in the top-object
                        // collection.
                        return m_scripting.topObjects;
                    }

                case 3: //Schema
                    {
                        objectClass = SqlObjClass.Schema;
                        return null;
                    }

                case 4: //Database Principal
                    {
                        // Principal permissions are looked up in the members collection.
                        return m_scripting.members;
                    }

                case 5: //Assembly
                    {
                        objectClass = SqlObjClass.Assembly;
                        return null;
                    }

                case 6: //Type
                    {
                        return m_scripting.types;
                    }

                case 10: //Xml Schema Collection
                    {
                        objectClass = SqlObjClass.XmlSchemaCollection;
                        return null;
                    }

                case 15: //Message Type
                    {
                        objectClass = SqlObjClass.MessageType;
                        return null;
                    }

                case 16: //Service Contract
                    {
                        objectClass = SqlObjClass.Contract;
                        return null;
                    }

                case 17: //Service
                    {
                        objectClass = SqlObjClass.Service;
                        return null;
                    }

                case 18: //Remote Service Binding
                    {
                        objectClass = SqlObjClass.RemoteServiceBinding;
                        return null;
                    }

                case 19: //ROute
                    {
                        objectClass = SqlObjClass.Route;
                        return null;
                    }

                case 23: //Full-Text catalog
                    {
                        objectClass = SqlObjClass.FulltextCatalog;
                        return null;
                    }

                case 24: //Symmetric keys
                    {
                        objectClass = SqlObjClass.SymmetricKey;
                        return null;
                    }

                case 25: //Certificate
                    {
                        objectClass = SqlObjClass.Certificate;
                        return null;
                    }

                case 26: //Asymmetric keys
                    {
                        objectClass = SqlObjClass.AsymmetricKey;
                        return null;
                    }

                case 29: //Full-text stoplist
                    {
                        objectClass = SqlObjClass.FulltextStopList;
                        return null;
                    }
            }

            // Any class not listed, such as 2, ends here with null and All, and the caller drops
            // the row.
            return null;
        }

        /// <summary>
        /// Turns each permission row into a Sql2005Permission. Database-level rows go into
        /// m_scripting.Permissions, and every other row is attached to its resolved object. When an
        /// earlier row already stored a permission under the same CollectionKey, this row's column
        /// is added to that stored permission.
        /// </summary>
        internal void ReloadPermissions2005()
        {
            // In light-loading mode no permissions are loaded.
            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }

            InitProgress(Resources.RELOADPERMISSIONS, 1, 20);

            DbDataReader r = null;
            try
            {
                r = m_metadataSource.Permissions;

                while (r.Read())
                {
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    // MAJOR_ID is the id used to find the target object or principal.
                    int permissionId = (int)r[Permissions2005.MAJOR_ID];
                    // CLASS is unboxed as byte and then widened, so the column must arrive as
                    // tinyint.
                    int permClass = (byte)r[Permissions2005.CLASS];

                    // The permission is made before the filters below and is simply dropped when a
                    // filter fails.
                    Sql2005Permission permission = CreatePermission200x();
                    permission.Formater = FormatProvider;
                    permission.UserId = (int)r[Permissions2005.GRANTEE_PRINCIPAL_ID];

                    // Rows with a DBNull, null or empty grantee name are ignored, even though
                    // UserId was already set.
                    if (r[Permissions2005.GRANTEE_NAME] != DBNull.Value)
                    {
                        permission.UserName = r[Permissions2005.GRANTEE_NAME] as string;
                        if (!string.IsNullOrEmpty(permission.UserName))
                        {
                            // The state is kept as its descriptive text, not as a code.
                            permission.PermissionStateValue = r[Permissions2005.STATE_DESC] as string;

                            // Rows without a permission name are dropped at this point.
                            if (r[Permissions2005.PERMISSION_NAME] != DBNull.Value)
                            {
                                permission.PermissionName = r[Permissions2005.PERMISSION_NAME] as string;
                                permission.PermissionClass = permClass;

                                // Database-level permissions have no owning object, so they go
                                // into the scripting-level collection, and the first row for a key
                                // is kept.
                                if (permClass == 0) //Database permission
                                {
                                    //Check if there is an existing object.
                                    if (!m_scripting.Permissions.Contains(permission.CollectionKey))
                                        m_scripting.Permissions.Add(permission.CollectionKey,
                                            permission);
                                }
                                else
                                {
                                    SqlObjClass objClass;
                                    // Translates the permission class into either a collection to
                                    // index by id or an object class for GetObject.
                                    ObjectsCollection oc = GetSqlObjClassByPermissionClass(permClass, out objClass);
                                    ISqlObject o = null;

                                    // The collection path takes priority over the object-class
                                    // path.
                                    if (oc != null)
                                    {
                                        // The `as ISqlObject` gives null when the stored entry is
                                        // not an ISqlObject, and the row is then dropped.
                                        o = oc[permissionId] as ISqlObject;
                                    }
                                    else if (objClass != SqlObjClass.All)
                                    {
                                        // Reached only when the class maps to a specific
                                        // SqlObjClass; null with All means no lookup is made.
                                        o = m_scripting.GetObject(objClass, permissionId);
                                    }

                                    // Permissions on objects that are not loaded are discarded.
                                    if (o != null)
                                    {
                                        // Parent is set before the collection lookup, so a
                                        // discarded duplicate still points at the object.
                                        permission.Parent = o;

                                        //Column belongs to table
                                        ISecuredObject so = o as ISecuredObject;

                                        // p tracks the instance actually stored. When an earlier
                                        // row already stored the same CollectionKey, p becomes
                                        // that stored instance, this row's column is added to it,
                                        // and the new instance is thrown away.
                                        Sql2005Permission p = permission;
                                        if (!o.Permissions.Contains(permission.CollectionKey))
                                            o.Permissions.Add(permission.CollectionKey, permission);
                                        else
                                            p = o.Permissions[permission.CollectionKey] as Sql2005Permission;

                                        if (so != null)
                                        {
                                            // Column ids from MINOR_ID add a column only when they
                                            // resolve on a secured object.
                                            ITopObjectColumn col = so.GetTopObjectColumnById((int)r[Permissions2005.MINOR_ID]);

                                            // p is null when the stored entry is not a
                                            // Sql2005Permission, and col is null when MINOR_ID
                                            // names no column, so such a row adds no column.
                                            if (p != null && col != null)
                                            {
                                                p.AddColumn(col);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The trace names this method before rethrowing, so the log shows which reload
                // failed.
                Logger.Trace("ReloadPermissions2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
        }

		/// <summary>
		/// Registers one SqlRowSubObject per row, with its id, name and subobject type text. The
		/// method is not gated by any load option and runs even in light-loading mode.
		/// </summary>
		internal void ReloadRowSubobjects2005()
		{
			InitProgress(Resources.RELOADCONSTRAINTSMETADATA, 1, 20);
			
			DbDataReader r = null;
			try
			{
				r = m_metadataSource.Subobjects;

			    while (r.Read())
			    {
			        CheckCancel();

			        IncrementProgress(string.Empty);

			        int parentId = (int)r[Subobjects2005.PARENT_ID];
			        // The parent is looked up among top objects, then system objects. If both
			        // fail, the row is still kept by name when PARENT_NAME is non-empty.
			        SqlObject parent = m_scripting.GetTopObjectById(parentId) ?? m_scripting.GetSystemObjectById(parentId);
			        var parentName = r[Subobjects2005.PARENT_NAME] as string;

					// A row is dropped only when the parent can be found neither by id nor by
					// name.
					if (parent != null || !string.IsNullOrEmpty(parentName))
					{
						SqlRowSubObject rso = new SqlRowSubObject();
						rso.Formater = FormatProvider;
						rso.Parent = parent;
					    // Parent and schema names are stored only for unresolved parents, so a
					    // name-only subobject still knows where it belongs.
					    if (rso.Parent == null)
					    {
					        rso.ParentName = parentName;
					        rso.ParentOwnerName = r[Subobjects2005.PARENT_SCHEMA_NAME] as string;
					    }
					    // Id and Name come from non-null columns on the id side: SUBOBJECT_ID must
					    // unbox as int, while a null name becomes null.
					    rso.Id = (int)r[Subobjects2005.SUBOBJECT_ID];
						rso.Name = r[Subobjects2005.SUBOBJECT_NAME] as string;
						// Kept as raw text; ReloadExProperties2005 later matches the values "C",
						// "D", "F", "PK" and "UQ" on it.
						rso.SubobjectType = r[Subobjects2005.SUBOBJECT_TYPE] as string;

						// Registered even when only a parent name is known, which lets property
						// rows later find the subobject by id.
						m_scripting.AddRowSubObject(rso);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadRowSubobjects2005");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);

				throw;
			}
			finally
			{
				if (r != null)
				{
					r.Close();
				}
			}
		}

        /// <summary>
        /// Resolves each extended-property row to up to three levels: obj1 for level 0, often a
        /// schema; obj2 for the level-1 object; and obj3 for the level-2 subobject. It then builds
        /// a SqlExProperty with level names and types and attaches it to the deepest loaded parent.
        /// Class 0 rows go straight into m_scripting.ExProperties.
        /// </summary>
        internal void ReloadExProperties2005()
        {
            InitProgress(Resources.RELOADEXTENDEDPROPERTIES, 1, 20);

            // An SqlException from anywhere below, already traced by the inner catch, ends the
            // method quietly, and properties added before the failure stay attached. Other
            // exceptions, ReloadingErrorException included, propagate.
            try
            {
                DbDataReader r = null;
                try
                {
                    r = m_metadataSource.ExtendedProperties;

                    while (r.Read())
                    {
                        CheckCancel();

                        IncrementProgress(string.Empty);

                        ISqlObject obj1 = null;
                        SqlExProperty ep;

                        // The class must arrive as tinyint, and each id column must be a non-null
                        // int, or unboxing throws.
                        int classtype = (byte)r[ExtendedProperties2005.PROPERTY_CLASS];
                        int major = (int)r[ExtendedProperties2005.PROPERTY_MAJOR_ID];
                        int minor = (int)r[ExtendedProperties2005.PROPERTY_MINOR_ID];
                        string name = r[ExtendedProperties2005.PROPERTY_NAME] as string;
                        // The value is kept as the raw object from the reader with no conversion.
                        object val = r[ExtendedProperties2005.PROPERTY_VALUE];
                        string level0type = r[ExtendedProperties2005.LEVEL0_OBJECT_TYPE] as string;
                        int level0id = (int)r[ExtendedProperties2005.LEVEL0_OBJECT_ID];
                        int level1id = (int)r[ExtendedProperties2005.LEVEL1_OBJECT_ID];
                        string level1type = r[ExtendedProperties2005.LEVEL1_OBJECT_TYPE] as string;
                        string level2type = r[ExtendedProperties2005.LEVEL2_OBJECT_TYPE] as string;
                        int level2id = (int)r[ExtendedProperties2005.LEVEL2_OBJECT_ID];

                        // schema collects the level-0 name; obj1name and obj1type are filled only
                        // by the trigger-under-table path, and they let a row be named when obj2
                        // is missing.
                        ISqlObject obj2 = null;
                        ISqlSubObject obj3 = null;
                        string schema = null;
                        string obj1name = null;
                        string obj1type = null;

                        switch (classtype)
                        {
                            // Class 0 rows go to the scripting-level collection with no parent,
                            // and their ids are set here. obj1 and schema stay null, so the shared
                            // block below skips them.
                            case 0:
                                {
                                    ep = new SqlExProperty();
                                    ep.PropertyType = classtype;
                                    ep.MajorId = major;
                                    ep.MinorId = minor;
                                    ep.Name = name;
                                    ep.Value = val;
                                    ep.Parent = null;
                                    ep.Formater = FormatProvider;

                                    m_scripting.ExProperties.Add(ep.CollectionKey, ep);
                                    break;
                                }

                            case 1:
                                {
                                    // Class 1 first looks for a schema with the level-0 id.
                                    obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                    // When no schema is found and level 0 is not typed SCHEMA, the
                                    // owner is tried as a service, then a DDL trigger, then an
                                    // event notification, and finally an aggregate function.
                                    if ((obj1 == null) && (!string.Equals(level0type, "SCHEMA", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        // for service broker objects, schema 0 
                                        obj1 = m_scripting.GetObject(SqlObjClass.Service, level0id);
                                        if (obj1 != null)
                                        {
                                            // A service-level property counts only when the queue
                                            // at level 1 is also found; otherwise obj1 is cleared
                                            // and the row is dropped.
                                            obj2 = m_scripting.GetObject(SqlObjClass.Queue, level1id);
                                            if (obj2 == null)
                                            {
                                                //queue does not exist
                                                obj1 = null;
                                            }
                                        }
                                        else if (!string.Equals(level0type, "SERVICE", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // A DDL trigger or event notification is tried only
                                            // when level 0 is not typed SERVICE.
                                            obj1 = m_scripting.GetObject(SqlObjClass.DDLTrigger, level0id);

                                            if (obj1 == null)
                                            {
                                                obj1 = m_scripting.GetObject(SqlObjClass.EventNotification, level0id);
                                                // These two comparisons are ordinal and
                                                // case-sensitive, unlike the case-insensitive SCHEMA
                                                // and SERVICE checks above.
                                                if ((obj1 == null) && ((level0type == "ASSEMBLY") && (level1type == "AGGREGATE")))
                                                {
                                                    obj1 = m_scripting.GetObject(SqlObjClass.Function, level1id);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // On the schema path the level-1 object is a top object;
                                        // its schema name is taken from it further below.
                                        obj2 = m_scripting.GetTopObjectById(level1id);

                                        // A trigger under a table or view is found as a row
                                        // subobject, and its parent name and schema fill obj1name
                                        // and schema. Because of that, the row can survive the
                                        // check at 854 even when obj2 is null.
                                        if (level2type.Equals("TRIGGER"))
                                        {
                                            if (level1type.Equals("VIEW") || level1type.Equals("TABLE"))
                                            {
                                                obj3 = m_scripting.GetRowSubObject(level2id);

                                                if (obj3 is SqlSubObject)
                                                {
                                                    obj1name = (obj3 as SqlSubObject).ParentName;
                                                    schema = (obj3 as SqlSubObject).ParentOwnerName;
                                                    obj1type = level1type;
                                                }
                                            }
                                        }

                                        // Clearing obj1 does not drop the row by itself when
                                        // schema was set above.
                                        if (obj2 == null)
                                        {
                                            obj1 = null;
                                        }
                                        else
                                        {
                                            ISql2005SchemaScopedObject scopedObject = obj2 as ISql2005SchemaScopedObject;
                                            if (scopedObject != null)
                                            {
                                                schema = scopedObject.SchemaName;
                                            }
                                        }

                                        // Any level-2 type other than TRIGGER or CONSTRAINT is
                                        // treated as a column of the level-1 object; triggers and
                                        // constraints are looked up as row subobjects.
                                        if ((level2type != "TRIGGER") && (level2type != "CONSTRAINT"))
                                        {
                                            if ((obj2 != null) && (level2id != 0))
                                            {
                                                // ReloadingErrorException is not an SqlException, so
                                                // it escapes the outer catch and stops the whole
                                                // load.
                                                if (!(obj2 is ISecuredObject))
                                                {
                                                    Logger.Trace("ReloadExProperties2005 - obj1 as ISecuredObject 2");
                                                    throw new ReloadingErrorException("ReloadExProperties2005 - obj1 as ISecuredObject 2");
                                                }
                                                // The `as SqlColumn` cast leaves obj3 null when the
                                                // member found is not a column.
                                                obj3 = (obj2 as ISecuredObject).GetTopObjectColumnById(level2id) as SqlColumn;
                                            }
                                        }
                                        else
                                        {
                                            obj3 = m_scripting.GetRowSubObject(level2id);
                                        }
                                    }

                                    break;
                                }

                            // Class 2 follows the schema and top-object path, but resolves level 2
                            // as a SqlParameter instead of a column.
                            case 2:
                                {
                                    obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                    if ((obj1 != null) || (string.Equals(level0type, "SCHEMA", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        obj2 = m_scripting.GetTopObjectById(level1id);
                                        if (obj2 == null)
                                        {
                                            obj1 = null;
                                        }
                                        else
                                        {
                                            ISql2005SchemaScopedObject scopedObject = obj2 as ISql2005SchemaScopedObject;
                                            if (scopedObject != null)
                                            {
                                                schema = scopedObject.SchemaName;
                                            }
                                        }

                                        if ((obj2 != null) && (level2id != 0))
                                        {
                                            if (!(obj2 is ISecuredObject))
                                            {
                                                Logger.Trace("ReloadExProperties2005 - obj1 as ISecuredObject");
                                                throw new ReloadingErrorException("ReloadExProperties2005 - obj1 as ISecuredObject");
                                            }
                                            obj3 = (obj2 as ISecuredObject).GetTopObjectColumnById(level2id) as SqlParameter;
                                        }
                                    }

                                    break;
                                }

                            // Classes 3, 4 and 5 resolve a single object from the level-0 id, and
                            // that object itself becomes obj1.
                            case 3:
                                {
                                    obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                    break;
                                }

                            case 4:
                                {
                                    obj1 = m_scripting.GetMemberById(level0id);
                                    break;
                                }

                            case 5:
                                {
                                    obj1 = m_scripting.GetObject(SqlObjClass.Assembly, level0id);
                                    break;
                                }
                            // Class 6 resolves level 1 as a data type instead of a top object.
                            case 6:
                                {
                                    obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                    if ((obj1 != null) || (string.Equals(level0type, "SCHEMA", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        obj2 = m_scripting.GetObject(SqlObjClass.DataType, level1id);
                                        if (obj2 == null)
                                        {
                                            obj1 = null;
                                        }
                                        else
                                        {
                                            ISql2005SchemaScopedObject scopedObject = obj2 as ISql2005SchemaScopedObject;
                                            if (scopedObject != null)
                                            {
                                                schema = scopedObject.SchemaName;
                                            }
                                        }
                                    }

                                    break;
                                }

                            // Class 7 resolves level 2 through the indexed members of the object.
                            // When that member is missing, obj1 is cleared, but a schema taken
                            // from obj2 still lets the row through at 854.
                            case 7:
                                {
                                    obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                    if ((obj1 != null) || (string.Equals(level0type, "SCHEMA", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        obj2 = m_scripting.GetTopObjectById(level1id);
                                        if (obj2 == null)
                                        {
                                            obj1 = null;
                                        }
                                        else
                                        {
                                            ISql2005SchemaScopedObject scopedObject = obj2 as ISql2005SchemaScopedObject;
                                            if (scopedObject != null)
                                            {
                                                schema = scopedObject.SchemaName;
                                            }
                                        }

                                        if ((obj2 != null) && (level2id != 0))
                                        {
                                            if (!(obj2 is IIndexedObject))
                                            {
                                                Logger.Trace("ReloadExProperties2005 - obj1 as IIndexedObject");
                                                throw new ReloadingErrorException("ReloadExProperties2005 - obj1 as IIndexedObject");
                                            }
                                            obj3 = (obj2 as IIndexedObject).GetIndexedMemberById(level2id);
                                            if (obj3 == null)
                                            {
                                                obj1 = null;
                                            }
                                        }
                                    }

                                    break;
                                }

                            // Class 8 accepts only table types that carry a table-type object, and
                            // reads the level-2 column from that object. Any other type clears
                            // obj1 and leaves schema null, so the row is dropped.
                            case 8:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                if ((obj1 != null) || (string.Equals(level0type, "SCHEMA", StringComparison.OrdinalIgnoreCase)))
                                {
                                    Sql2008Type t = m_scripting.GetObject(SqlObjClass.DataType, level1id) as Sql2008Type;
                                    if (t != null && t.IsTableType && t.TableTypeObject != null)
                                    {
                                        obj2 = t;
                                        obj3 = t.TableTypeObject.GetColumnById(level2id);
                                        schema = t.SchemaName;
                                    }
                                    else
                                        obj1 = null;
                                }
                            }
                                break;

                            // Class 10 resolves level 1 as an XML schema collection in the schema
                            // given at level 0.
                            case 10:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.Schema, level0id);
                                if ((obj1 != null) || (string.Equals(level0type, "SCHEMA", StringComparison.OrdinalIgnoreCase)))
                                {
                                    obj2 = m_scripting.GetObject(SqlObjClass.XmlSchemaCollection, level1id);
                                    if (obj2 == null)
                                    {
                                        obj1 = null;
                                    }
                                    else
                                    {
                                        ISql2005SchemaScopedObject scopedObject = obj2 as ISql2005SchemaScopedObject;
                                        if (scopedObject != null)
                                        {
                                            schema = scopedObject.SchemaName;
                                        }
                                    }
                                }
                            }
                                break;

                            // Classes 15 to 19 and 21 each resolve one object of a fixed class by
                            // the level-0 id.
                            case 15:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.MessageType, level0id);
                            }
                                break;

                            case 16:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.Contract, level0id);
                            }
                                break;

                            case 17:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.Service, level0id);
                                break;
                            }
                            case 18:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.RemoteServiceBinding, level0id);
                                break;
                            }
                            case 19:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.Route, level0id);
                                break;
                            }
                            case 20:
                            {
                                // Filegroups come from a separate id-keyed collection, which is
                                // checked with Contains before it is indexed.
                                if (m_scripting.filegroupsById.Contains(level0id))
                                {
                                    obj1 = m_scripting.filegroupsById[level0id] as ISqlObject;
                                }
                                break;
                            }
                            case 21:
                            {
                                obj1 = m_scripting.GetObject(SqlObjClass.PartitionFunction, level0id);
                                break;
                            }
                            // Any other class leaves obj1 and schema null, so the row is skipped
                            // at 854.
                            default:
                                break;
                        }

                        // A property is built only when an owner object or at least a schema name
                        // was resolved.
                        if ((obj1 != null) || !string.IsNullOrEmpty(schema))
                        {
                            if (obj1 != null)
                            {
                                // When obj1 exists, its name replaces any schema taken from obj2
                                // or a row subobject, and this also holds where obj1 is the object
                                // itself rather than a schema.
                                schema = obj1.Name;
                            }

                            ep = new SqlExProperty();
                            ep.Name = name;
                            ep.Value = val;
                            ep.Formater = FormatProvider;

                            // Event notifications with a nonzero ParentClass are described as
                            // schema, queue and notification. When neither the queue object nor
                            // the parent names are available, ep gets no levels and no parent, and
                            // it is attached nowhere.
                            Sql2005EventNotification notification = obj1 as Sql2005EventNotification;

                            if (notification != null && notification.ParentClass != 0)
                            {
                                Sql2005Queue queue = notification.Parent as Sql2005Queue;
                                if (queue != null && queue.Schema != null)
                                {
                                    // Type names are taken from the object classes and upper-cased
                                    // with the invariant culture.
                                    ep.Level0Type = queue.Schema.ObjectClassName.ToUpperInvariant();
                                    ep.Level0Name = queue.SchemaName;
                                    ep.Level1Type = queue.ObjectClassName.ToUpperInvariant();
                                    ep.Level1Name = queue.Name;
                                    ep.Level2Type = notification.ObjectClassName.ToUpperInvariant();
                                    ep.Level2Name = notification.Name;
                                    ep.Parent = notification;
                                }
                                else if (!string.IsNullOrEmpty(notification.ParentName) && !string.IsNullOrEmpty(notification.ParentSchemaName))
                                {
                                    // Without a queue object, the levels are built from the names
                                    // stored on the notification, with fixed SCHEMA and QUEUE type
                                    // names.
                                    ep.Level0Type = "SCHEMA";
                                    ep.Level0Name = notification.ParentSchemaName;
                                    ep.Level1Type = "QUEUE";
                                    ep.Level1Name = notification.ParentName;
                                    ep.Level2Type = notification.ObjectClassName.ToUpperInvariant();
                                    ep.Level2Name = notification.Name;
                                    ep.Parent = notification;
                                }
                            }
                            else
                            {
                                // General case: level 0 uses the type text from the row and the
                                // resolved schema name.
                                ep.Level0Type = level0type;
                                ep.Level0Name = schema;
                                ep.Parent = obj1;

                                // Level 1 comes from obj2 when it exists, and otherwise from the
                                // trigger's parent name and type recorded earlier.
                                if (obj2 != null || !string.IsNullOrEmpty(obj1name))
                                {
                                    if (obj2 != null)
                                    {
                                        obj1name = obj2.Name;
                                        obj1type = obj2.ObjectClassName.ToUpperInvariant();
                                    }

                                    ep.Level1Name = obj1name;
                                    ep.Level1Type = obj1type;

                                    // The parent moves down to obj2; when obj2 is null, as on the
                                    // name-only trigger path, ep.Parent becomes null.
                                    ep.Parent = obj2;

                                    if (obj3 != null)
                                    {
                                        // The level-2 type is the text from the row, not the class
                                        // name of obj3.
                                        ep.Level2Name = obj3.Name;
                                        ep.Level2Type = level2type;

                                        //Set SqlConstraint object as ParentSubobject
                                        SqlSubObject sub = null;

                                        // A row subobject is mapped to the concrete constraint on
                                        // its table through the id-keyed collection for its type
                                        // code. This works only when the parent is a SqlTable, so
                                        // view constraints get no ParentSubObject.
                                        if (obj3 is SqlRowSubObject)
                                        {
                                            SqlTable table = ep.Parent as SqlTable;
                                            if (table != null)
                                            {
                                                switch ((obj3 as SqlRowSubObject).SubobjectType)
                                                {
                                                    case "C":
                                                        sub = table.ChecksById[(obj3 as SqlRowSubObject).Id];
                                                        break;
                                                    case "D":
                                                        sub = table.DefaultsById[(obj3 as SqlRowSubObject).Id];
                                                        break;
                                                    case "F":
                                                        sub = table.ForeignKeysById[(obj3 as SqlRowSubObject).Id];
                                                        break;
                                                    case "PK":
                                                        // A table has one primary key, so it is used only
                                                        // when the subobject's parent id equals the table
                                                        // id.
                                                        sub = (table.PrimaryKey != null && table.Id == (obj3 as SqlRowSubObject).Parent.Id) ? table.PrimaryKey : null;
                                                        break;
                                                    case "UQ":
                                                        sub = table.UniquesById[(obj3 as SqlRowSubObject).Id];
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            sub = obj3 as SqlSubObject;
                                        }

                                        if (sub != null)
                                        {
                                            // ParentSubObject is set whatever the load options;
                                            // the subobject's own list gets the property only when
                                            // the class of its parent is being loaded.
                                            ep.ParentSubObject = sub;

                                            if (sub.Parent != null && FormatProvider.Options.Load[sub.Parent.ObjectClass])
                                            {
                                                sub.AddExtendedProperty(ep);
                                            }
                                        }

                                        // For triggers the property moves from the table to the
                                        // trigger's top object at level2id, which is null when the
                                        // trigger is not a top object.
                                        if (level2type == "TRIGGER")
                                        {
                                            ep.Parent = m_scripting.GetTopObjectById(level2id);
                                        }
                                    }
                                }
                            }

                            // The property is also attached to its final parent. A constraint
                            // property can therefore end up both in the constraint's list and in
                            // the table's list.
                            SqlObject o = ep.Parent as SqlObject;
                            if (o != null && FormatProvider.Options.Load[o.ObjectClass])
                            {
                                o.AddExtendedProperty(ep);
                            }

                            if (ep != null)
                            {
                                // Class and ids are recorded on every property built in this
                                // block, after it has been attached.
                                ep.PropertyType = classtype;
                                ep.MajorId = major;
                                ep.MinorId = minor;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Trace("ReloadExProperties2005");
                    Logger.Trace(ex.Message);
                    Logger.Trace(ex.StackTrace);

                    throw;
                }
                finally
                {
                    if (r != null)
                    {
                        r.Close();
                    }
                }
            }
            catch (SqlException)
            {
                // A SQL failure while reading extended properties leaves the model without the
                // remaining properties instead of failing the load.
                return;
            }
        }

        /// <summary>
        /// Reads module definitions and their options in a first pass, then numbered-procedure
        /// bodies in a second pass. Each text becomes a SqlBody added to its module, and encrypted
        /// modules get a placeholder comment instead of their text.
        /// </summary>
        internal void ReloadBodies2005_2014()
        {
            // Skipped only when none of the module-bearing object kinds is loaded.
            if ((FormatProvider.Options.LoadDefaults == false) &&
               (FormatProvider.Options.LoadRules == false) &&
               (FormatProvider.Options.LoadFunctions == false) &&
               (FormatProvider.Options.LoadProcedures == false) &&
               (FormatProvider.Options.LoadTriggers == false) &&
               (FormatProvider.Options.LoadViews == false))
            {
                return;
            }

            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }

            InitProgress(Resources.RELOADMODULESMETADATA, 1, 20);

            DbDataReader r = null;
            try
            {
                r = m_metadataSource.ObjectsBodies;

                while (r.Read())
                {
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    // Positional columns: 0 is the id, 1 an int encrypted flag, 2 the definition,
                    // 3 to 8 bit options, 9 the execute-as principal id, and 10 the
                    // native-compilation bit read for ISql2014ModuleObject modules.
                    int id = (int)r[0];

                    ISql2005ModuleObject module = m_scripting.GetTopObjectById(id) as ISql2005ModuleObject;

                    if (module == null)
                        continue;

                    // Defaults and rules do not get the ANSI_NULLS and QUOTED_IDENTIFIER settings;
                    // every other module takes them from columns 3 and 4.
                    if ((module.ObjectClass != SqlObjClass.Default) && (module.ObjectClass != SqlObjClass.Rule))
                    {
                        module.IsAnsiNullsOn = (bool)r[3];
                        module.IsQuotedIdentifierOn = (bool)r[4];
                    }

                    module.IsSchemaBound = (bool)r[5];
                    module.UsesDataBaseCollation = (bool)r[6];
                    module.IsRecompiled = (bool)r[7];
                    module.NullOnNullInput = (bool)r[8];
                    // Unboxed directly, so the column must be a non-null int.
                    module.ExecuteAsPrincipalId = (int)r[9];

                    // is encrypted
                    bool encrypted = (int)r[1] == 1;
                    string body = r[2] as string;

                    // An encrypted module with text keeps that text; only an encrypted module with
                    // null or empty text gets a placeholder. The placeholder is a comment line
                    // with the ObjectClassName and QualifiedName of the module.
                    if (encrypted && string.IsNullOrEmpty(body))
                    {
                        //Replace the body with a generic comment text, so the end user knows what we are scripting out
                        body = string.Format(CultureInfo.InvariantCulture, "--{0} {1} is encrypted. It could not be scripted", module.ObjectClassName, module.QualifiedName);
                    }

                    // The module is cast to SqlCommentedObject when the body is added, so a module
                    // of any other type throws InvalidCastException.
                    SqlBody b = new SqlBody(module, FormatProvider, body, encrypted);

                    // The main body of a procedure gets number 1 and every other module gets 0;
                    // further procedure numbers come from the second pass.
                    b.Number = (module.ObjectClass == SqlObjClass.Procedure) ? 1 : 0;

                    ((SqlCommentedObject)module).AddBody(b);

                    // Column 10 is read only for modules implementing this interface, so the
                    // reader must supply it whenever such modules exist.
                    ISql2014ModuleObject m = module as ISql2014ModuleObject;

                    if (m != null)
                    {
                        m.UsesNativeCompilation = (bool)r[10];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadBodies2005_2014");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            // The second pass reuses r, which the first finally block has already closed.
            try
            {
                r = m_metadataSource.NumberedProcedures;

                while (r.Read())
                {
                    // Reset for each row and passed to SqlBody as its encrypted flag.
                    bool abort = false;
                    CheckCancel();

                    IncrementProgress(string.Empty);

                    int id = (int)r[0];

                    ISql2005ModuleObject module = m_scripting.GetTopObjectById(id) as ISql2005ModuleObject;

                    if (module == null)
                        continue;

                    // The procedure number is unboxed as a 16-bit value, so the column must arrive
                    // as smallint.
                    int number = (Int16)r[1];
                    string body = r[2] as string;

                    // Only a null body gets the placeholder and the encrypted flag; an empty
                    // string is kept as an unencrypted empty body, unlike in the first pass.
                    if (body == null)
                    {
                        //Replace the body with a generic comment text, so the end user knows what we are scripting out
                        body = string.Format(CultureInfo.InvariantCulture, "--{0} {1} is encrypted. It could not be scripted", module.ObjectClassName, module.QualifiedName);
                        abort = true;

                    }

                    SqlBody b = new SqlBody(module, FormatProvider, body, abort);

                    // The number from the row keeps each numbered part apart from the main body
                    // added in the first pass.
                    b.Number = number;

                    ((SqlCommentedObject)module).AddBody(b);
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadBodies2005_2014 2");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
        }

        /// <summary>
        /// Adds member names to loaded roles. For example, a row pairing member id 7 with role id 9
        /// adds the name of member 7 to role 9, and the row is skipped when either id is not found.
        /// </summary>
        internal void ReloadRoleMembers2005()
		{
			if (FormatProvider.Options.LoadRoles == false)
                return;

			InitProgress(Resources.RELOADROLEMEMBERS, 1, 20);

			DbDataReader r = null;
			try
			{
				r = m_metadataSource.RoleMembers;

				while (r.Read())
				{
					CheckCancel();

					IncrementProgress(string.Empty);

					int memberId = (int)r[RoleMembers2005.MEMBER_PRINCIPAL_ID];

					int roleId = (int)r[RoleMembers2005.ROLE_PRINCIPAL_ID];

					// The role must be registered under the Role class, and other principal kinds
					// are ignored through the `as` cast.
					SqlRole role = m_scripting.GetObject(SqlObjClass.Role, roleId) as SqlRole;
					if (role != null)
					{
						ISqlObject member = m_scripting.GetMemberById(memberId);
						if (member != null)
						{
							// Only the member's name is stored, so the role keeps no link to the
							// member object.
							role.AddMember(member.Name);
						}		
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadRoleMembers2005");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);

				throw;
			}
			finally
			{
				if (r != null)
				{
					r.Close();
				}
			}
		}
		#endregion
        #endregion
    }
}
