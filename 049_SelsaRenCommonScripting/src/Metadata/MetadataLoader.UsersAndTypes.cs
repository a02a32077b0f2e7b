/*
 * Loads database metadata from the readers exposed by m_metadataSource into the scripting model
 * held in m_scripting: schema-scoped objects, database principals, data types, data spaces,
 * partition schemes, table storage details and CDC capture information. Each method reads one
 * reader row by row, calls CheckCancel and IncrementProgress for every row, closes the reader in
 * finally, and traces then rethrows any exception. The methods that create objects register them
 * only when m_addObjects is set, while the partition scheme, table and CDC methods only update
 * objects that earlier calls have already registered. Those later methods find their targets by id
 * through m_scripting lookups and skip rows, or fall back to names taken from the row, when a
 * lookup yields null. The order of calls therefore matters: data spaces come before partition
 * schemes and table storage, and objects come before table and CDC details.
 */
using System;
using System.Data.Common;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        #region Internal methods

        /// <summary>
        /// Builds one model object per reader row whose type code it recognises, fills in the
        /// common identity fields and registers it as a system object, a top object or both. It
        /// returns false without opening a reader when the filter is empty, and true once every row
        /// has been read.
        /// </summary>
        internal bool ReloadObjects2012()
        {
            // The filter is built for the Sql2012 compatibility level, and table-type objects are
            // included only when the TableTypeObjects bit is set in m_reloadObjectListOptions. In
            // this method only its length is used, to decide whether to go on.
            SqlObjectsFilter filter = Scripting.GetObjectsFilter(
                                              m_scripting.FormatProvider, 
                                              ScriptCompatibilityLevel.Sql2012, 
                                              (m_reloadObjectListOptions & ReloadObjectListOptions.TableTypeObjects) != 0);

            // An empty filter ends the method before progress starts or a reader is opened, and
            // the caller sees false rather than true.
            if (filter.Length <= 0)
            {
                return false;
            }

            // Progress is set up before the reader is opened so that each row read below can
            // advance it.
            InitProgress(Properties.Resources.RELOADOBJECTSLIST, 1, 50, true);

            DbDataReader objectsReader = null;
            try
            {
                // The reader is assigned inside the try block so that the finally block closes it
                // whether the loop finishes, a row fails or the load is cancelled.
                objectsReader = m_metadataSource.Objects;

                while (objectsReader.Read())
                {
                    // Cancellation is checked once per row, before any object for that row is
                    // created.
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    ISql2005SchemaScopedObject databaseObject = null;

                    // Column 4 holds the object type code. Trimming lets a padded value such as "U
                    // " match the case label "U". A null value would reach Trim, so every row must
                    // carry a code.
                    string type = objectsReader[4] as string;
                    type = type.Trim();

                    // Each recognised code creates the matching object through CreateObject, in
                    // some cases with an extended class. Any code without a case label reaches
                    // default and continue, so its row is skipped and the model is left untouched.
                    // The five codes PC, AF, FS, FT and TA are also skipped when LoadCLRObjects is
                    // off.
                    switch (type)
                    {
                        case "U":
                        case "S":
                            databaseObject = CreateObject(SqlObjClass.Table) as ISql2005SchemaScopedObject;
                            break;
                        // The table-type object is cast to SqlTable to set ObjectClassCodeEx, so
                        // CreateObject must return a SqlTable for this class pair or the cast
                        // throws.
                        case "TT":
                            databaseObject = CreateObject(SqlObjClass.DataType, SqlObjClassEx.TableTypeObject) as ISql2005SchemaScopedObject;
                            ((SqlTable)databaseObject).ObjectClassCodeEx = 512;
                            break;

                        case "P":
                        case "RF":
                            databaseObject = CreateObject(SqlObjClass.Procedure) as ISql2005SchemaScopedObject;                            
                            break;
                        case "PC":
                            // CLR procedures are created only when the options ask for CLR
                            // objects; otherwise continue skips the row before anything is
                            // created.
                            if (!FormatProvider.Options.LoadCLRObjects)
                            {
                                continue;
                            }
                            databaseObject = CreateObject(SqlObjClass.Procedure, SqlObjClassEx.CLRProcedure) as ISql2005SchemaScopedObject;
                            break;                        
                        case "V":
                            databaseObject = CreateObject(SqlObjClass.View) as ISql2005SchemaScopedObject;
                            break;                        
                        // ObjectClassCodeEx is set to 64 for this code only, and the CDC check
                        // below relies on that value to pick out these functions.
                        case "IF":
                            databaseObject = CreateObject(SqlObjClass.Function, SqlObjClassEx.InlineFunction) as ISql2005SchemaScopedObject;
                            ((SqlCommentedObject)databaseObject).ObjectClassCodeEx = 64ul;
                            break;
                        // The value 128 set here differs from the 64 that the CDC check looks for,
                        // so these functions never take that path.
                        case "FN":
                            databaseObject = CreateObject(SqlObjClass.Function, SqlObjClassEx.ScalarFunction) as ISql2005SchemaScopedObject;
                            ((SqlCommentedObject)databaseObject).ObjectClassCodeEx = 128ul;
                            break;
                        // The value 256 likewise keeps these functions out of the CDC check below.
                        case "TF":
                            databaseObject = CreateObject(SqlObjClass.Function, SqlObjClassEx.TableValuedFunction) as ISql2005SchemaScopedObject;
                            ((SqlCommentedObject)databaseObject).ObjectClassCodeEx = 256ul;
                            break;                        
                        case "AF":
                            if (!FormatProvider.Options.LoadCLRObjects)
                            {
                                continue;
                            }
                            databaseObject = CreateObject(SqlObjClass.Function, SqlObjClassEx.Aggregate) as ISql2005SchemaScopedObject;
                            break;
                        case "FS":                            
                            if (!FormatProvider.Options.LoadCLRObjects)
                            {
                                continue;
                            }
                            databaseObject = CreateObject(SqlObjClass.Function, SqlObjClassEx.CLRFunction) as ISql2005SchemaScopedObject;
                            break;
                        case "FT":                            
                            if (!FormatProvider.Options.LoadCLRObjects)
                            {
                                continue;
                            }
                            databaseObject = CreateObject(SqlObjClass.Function, SqlObjClassEx.CLRTableValuedFunction) as ISql2005SchemaScopedObject;
                            break;
                        case "TR":
                            databaseObject = CreateObject(SqlObjClass.Trigger) as ISql2005SchemaScopedObject;
                            break;
                        case "TA":
                            if (!FormatProvider.Options.LoadCLRObjects)
                            {
                                continue;
                            }
                            databaseObject = CreateObject(SqlObjClass.Trigger, SqlObjClassEx.CLRTrigger) as ISql2005SchemaScopedObject;
                            break;
                        // Defaults and rules are created with IsAnsiOptionsUsed turned off, which
                        // is the only change made to them beyond the common fields.
                        case "D":
                            databaseObject = CreateObject(SqlObjClass.Default) as ISql2005SchemaScopedObject;
                            ((SqlCommentedObject)databaseObject).IsAnsiOptionsUsed = false;
                            break;
                        case "R":
                            databaseObject = CreateObject(SqlObjClass.Rule) as ISql2005SchemaScopedObject;
                            ((SqlCommentedObject)databaseObject).IsAnsiOptionsUsed = false;
                            break;
                        case "SO":                            
                            databaseObject = CreateObject(SqlObjClass.Sequence) as ISql2005SchemaScopedObject;                            
                            break;
                        default:
                            continue;
                    }

                    // Because of the as casts, databaseObject is null when CreateObject returns
                    // something that does not implement ISql2005SchemaScopedObject, and such a row
                    // is then dropped without any message.
                    if (databaseObject != null)
                    {
                        databaseObject.Formater = FormatProvider;
                        // Column 5 must hold a boxed int. The object is flagged as a system object
                        // only when that value equals 1.
                        databaseObject.IsSystemObject = (int)objectsReader[5] == 1;
                        // The object must also be a SqlObject, because setting Db, RebuildKey and
                        // AddTopObject all need that type. If it is not, the error is traced and
                        // thrown, the catch block below traces it again, and the whole load stops.
                        if (!(databaseObject is SqlObject))
                        {
                            Logger.Trace("ReloadObjects2012 - (obj as SqlObject) 1");
                            throw new System.Exception("ReloadObjects2012 - (obj as SqlObject) 1");
                        }

                        ((SqlObject)databaseObject).Db = m_metadataSource.Description;
                        // Column 0 holds the id and column 1 the name. Owner is cleared because
                        // the schema, not the owner, scopes these objects.
                        databaseObject.Id = (int)objectsReader[0];
                        databaseObject.Name = objectsReader[1] as string;
                        databaseObject.Owner = string.Empty;
                        // The schema is looked up by the id in column 2. Only when that lookup
                        // returns null is the schema name from column 3 kept. RebuildKey runs
                        // after Id, Name and the schema are set, so the key reflects all of them.
                        databaseObject.Schema = m_scripting.GetObject(SqlObjClass.Schema,(int) objectsReader[2]) as ISql2005Schema;
                        if (databaseObject.Schema == null)
                        {
                            databaseObject.SchemaName = objectsReader[3] as string;
                        }
                        ((SqlObject)databaseObject).RebuildKey();
                        // A function is reclassified as a system object only when its
                        // ObjectClassCodeEx is 64, the database has CDC enabled, its schema name
                        // matches cdc under the provider's case rules, and its name contains
                        // either of the two prefixes. For example,
                        // cdc.fn_cdc_get_net_changes_dbo_Orders would be flagged as a system
                        // object.
                        if (databaseObject is Sql2008Function)
                        {
                            if (((SqlCommentedObject)databaseObject).ObjectClassCodeEx.Equals(64ul) 
                                && m_scripting.Description.IsCDCEnabled && FormatProvider.CaseOptedEqualNames(databaseObject.SchemaName, "cdc"))
                            {
                                
                                if (databaseObject.Name.Contains("fn_cdc_get_all_changes_") 
                                    || databaseObject.Name.Contains("fn_cdc_get_net_changes_"))
                                {
                                    databaseObject.IsSystemObject = true;                                    
                                }
   
                            }
                        }
                        
                        // The replication trigger test is made at the Sql2005 level. An object is
                        // dropped here only when it is a replication trigger and
                        // IgnoreReplicationTriggers is set; in every other case it goes on to
                        // registration.
                        if (!(IsReplicationTrigger(databaseObject, ScriptCompatibilityLevel.Sql2005) && FormatProvider.Options.IgnoreReplicationTriggers))
                        {
                            
                            if (m_addObjects)
                            {
                                // System objects always go into the system-object list. They also
                                // become top objects when LoadSystemObjects is set or the type
                                // code is TT, so table types are listed even when they are flagged
                                // as system objects. Non-system objects are always added as top
                                // objects.
                                if (databaseObject.IsSystemObject)
                                {
                                    m_scripting.AddSystemObjects(databaseObject);
                                    if (FormatProvider.Options.LoadSystemObjects || type == "TT")
                                        m_scripting.AddTopObject(databaseObject as SqlObject);
                                }
                                else
                                {
                                    m_scripting.AddTopObject(databaseObject as SqlObject);
                                }
                            }
                        }                  
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The method name, message and stack trace are logged, and the bare throw then
                // rethrows the same exception with its original stack trace.
                Logger.Trace("ReloadObjects2012");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                // The null check covers the case where reading m_metadataSource.Objects threw
                // before the reader was assigned.
                if (objectsReader != null)
                {
                    objectsReader.Close();
                }
            }
            // True is returned only after the reader has run out of rows. Rows that were skipped
            // do not change the result.
            return true;
        }
        #endregion


        #region Internal methods from file ScripterMetadata 2008

        /// <summary>
        /// Turns each principal row into a role or a user, fills in its common fields, marks the
        /// built-in users as system objects, and registers it. Every principal goes into members by
        /// id, while the load options decide whether it also enters objectsById and the visible
        /// collections. The method returns true after the last row, or rethrows on failure.
        /// </summary>
        internal bool ReloadUsers2005_2008()
        {
            // Progress is started for the principals pass before the reader is opened.
            InitProgress(Properties.Resources.RELOADPRINCIPALS, 1, 20, true);

            DbDataReader usersReader = null;
            try
            {
                usersReader = m_metadataSource.Users;
                while (usersReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    ISql2005DatabasePrincipal member;
                    string type = usersReader[2] as string;
                    SqlObjectsCollection membCol;
                    // Column 2 holds the principal type. R and A become roles with that RoleType
                    // and are gathered into Roles. Any other value, null included, becomes a user
                    // whose UserType and login, from column 4, are set, and which is gathered into
                    // Users.
                    if (type == "R" || type == "A")
                    {
                        member = CreateRole200x() as ISql2005DatabasePrincipal;
                        ((Sql2005Role)member).RoleType = type;
                        membCol = m_scripting.Roles as SqlObjectsCollection;
                    }
                    else
                    {
                        member = CreateUser200x() as ISql2005DatabasePrincipal;
                        ((Sql2005User)member).UserType = type;
                        ((Sql2005User)member).Login = usersReader[4] as string;
                        membCol = m_scripting.Users as SqlObjectsCollection;
                    }

                    // The columns read here are 1 for the name, 0 for the id, 5 and 6 for the
                    // owning principal, 7 for the default schema and 8 for the creation date.
                    // Columns 0, 5 and 8 must not be null, because unboxing DBNull.Value to int or
                    // DateTime throws InvalidCastException.
                    member.Formater = FormatProvider;
                    member.Name = usersReader[1] as string;
                    member.Id = (int)usersReader[0];
                    member.OwningPrincipalId = (int)usersReader[5];
                    member.OwningPrincipalName = usersReader[6] as string;
                    member.DefaultSchemaName = usersReader[7] as string;
                    member.CreateDate = (DateTime)usersReader[8];

                    // The principal must be a SqlObject so that RebuildKey and the collections can
                    // take it. Otherwise a ReloadingErrorException is thrown and the load stops.
                    if (!(member is SqlObject))
                    {
                        Logger.Trace("ReloadUsers2005_2008 - (obj as SqlObject)");
                        throw new ReloadingErrorException("ReloadUsers2005_2008 - (obj as SqlObject)");

                    }
                    ((SqlObject)member).RebuildKey();
                    // Only users are checked here. The names dbo and guest are compared under the
                    // format provider's case rules and flagged as system objects, which happens
                    // after RebuildKey has already run.
                    if (member.ObjectClass == SqlObjClass.User)
                    {
                        if (FormatProvider.CaseOptedEqualNames(member.Name, "dbo") || FormatProvider.CaseOptedEqualNames(member.Name, "guest"))
                        {
                            member.IsSystemObject = true;
                        }
                    }

                    // Every principal is stored in members by its id, whatever the load options
                    // say, so that lookups by id can still reach principals that are filtered out
                    // of scripting.
                    if (m_addObjects)
                    {
                        m_scripting.members.Add(member.Id, member);
                    }
                    // Each clause holds for principals of any other class. A user passes when
                    // LoadUsers or AlwaysLoadUsersAndSchemas is set, a role needs LoadRoles, and
                    // an application role needs LoadAppRoles. For example, a role with LoadRoles
                    // off fails the second clause and is kept only in members.
                    if ((member.ObjectClass != SqlObjClass.User || FormatProvider.Options.LoadUsers || FormatProvider.Options.AlwaysLoadUsersAndSchemas) &&
                        (member.ObjectClass != SqlObjClass.Role || FormatProvider.Options.LoadRoles) &&
                        (member.ObjectClass != SqlObjClass.AppRole || FormatProvider.Options.LoadAppRoles))
                    {
                        if (m_addObjects)
                        {
                            m_scripting.objectsById.Add(member);
                        }

                        // The principals named sys and INFORMATION_SCHEMA are indexed by id but
                        // kept out of Users, Roles and objects. The != comparison is ordinal, so
                        // it is case-sensitive.
                        if ((member.Name != "sys" && member.Name != "INFORMATION_SCHEMA") && m_addObjects)
                        {
                            membCol.Add(member);
                            m_scripting.objects.Add(member);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadUsers2005_2008");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (usersReader != null)
                {
                    usersReader.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Loads principals like ReloadUsers2005_2008 and also reads the extra user columns 9 to 11
        /// when the created user type supports them. The system flag for dbo and guest is set here
        /// before RebuildKey rather than after it.
        /// </summary>
        internal bool ReloadUsers2012_2016()
        {
            // Progress is started for the principals pass before the reader is opened.
            InitProgress(Properties.Resources.RELOADPRINCIPALS, 1, 20, true);

            DbDataReader usersReader = null;
            try
            {
                usersReader = m_metadataSource.Users;
                while (usersReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    ISql2005DatabasePrincipal member;
                    string type = usersReader[2] as string;
                    SqlObjectsCollection membCol;
                    // R and A become roles that are gathered into Roles. Any other type code
                    // becomes a user, with UserType and the login from column 4, gathered into
                    // Users.
                    if (type == "R" || type == "A")
                    {
                        member = CreateRole200x() as ISql2005DatabasePrincipal;
                        ((Sql2005Role)member).RoleType = type;
                        membCol = m_scripting.Roles as SqlObjectsCollection;
                    }
                    else
                    {
                        member = CreateUser200x() as ISql2005DatabasePrincipal;
                        ((Sql2005User)member).UserType = type;
                        ((Sql2005User)member).Login = usersReader[4] as string;
                        membCol = m_scripting.Users as SqlObjectsCollection;
                    }

                    // The common columns are the same as in the 2005 to 2008 reader: 0 for the id,
                    // 1 for the name, 5 to 7 for the owner and default schema, and 8 for the
                    // creation date.
                    member.Formater = FormatProvider;
                    member.Name = usersReader[1] as string;
                    member.Id = (int)usersReader[0];
                    member.OwningPrincipalId = (int)usersReader[5];
                    member.OwningPrincipalName = usersReader[6] as string;
                    member.DefaultSchemaName = usersReader[7] as string;
                    member.CreateDate = (DateTime)usersReader[8];
                    member.CreateDate = (DateTime)usersReader[8];
                    
                    if (member.ObjectClass == SqlObjClass.User)
                    {
                        if (FormatProvider.CaseOptedEqualNames(member.Name, "dbo") || FormatProvider.CaseOptedEqualNames(member.Name, "guest"))
                        {
                            member.IsSystemObject = true;
                        }
                    }
                    // Columns 9 and 10 are read only when the created principal is a Sql2012User,
                    // and column 11 only when it is a Sql2016User. Roles fail both as casts, so
                    // those columns are never read for them.
                    Sql2012User sql2012Member = member as Sql2012User;
                    if (sql2012Member != null)
                    {
                        sql2012Member.AuthenticationType = (int)usersReader[9];
                        sql2012Member.DefaultLanguageName = usersReader[10] as string;
                    }
                    Sql2016User sql2016Member = member as Sql2016User;
                    
                    if (sql2016Member != null)
                    {
                        sql2016Member.AllowEncryptedValueModifications = (bool)usersReader[11];                        
                    }

                    // The principal must be a SqlObject for RebuildKey and registration; otherwise
                    // a ReloadingErrorException stops the load.
                    if (!(member is SqlObject))
                    {
                        Logger.Trace("ReloadUsers2012_2016 - (obj as SqlObject)");
                        throw new ReloadingErrorException(
                            "ReloadUsers2012_2016 - (obj as SqlObject)");

                    }
                    ((SqlObject)member).RebuildKey();

                    // As in the older reader, members receives every principal by id regardless of
                    // the load options.
                    if (m_addObjects)
                    {
                        m_scripting.members.Add(member.Id, member);
                    }
                    // The same per-class load options as in ReloadUsers2005_2008 decide whether
                    // the principal is indexed and listed.
                    if ((member.ObjectClass != SqlObjClass.User || FormatProvider.Options.LoadUsers || FormatProvider.Options.AlwaysLoadUsersAndSchemas) &&
                        (member.ObjectClass != SqlObjClass.Role || FormatProvider.Options.LoadRoles) &&
                        (member.ObjectClass != SqlObjClass.AppRole || FormatProvider.Options.LoadAppRoles))
                    {
                        if (m_addObjects)
                        {
                            m_scripting.objectsById.Add(member);
                        }
                        // The sys and INFORMATION_SCHEMA principals stay out of the visible
                        // collections. The name comparison is ordinal.
                        if ((member.Name != "sys" && member.Name != "INFORMATION_SCHEMA") && m_addObjects)
                        {
                            membCol.Add(member);
                            m_scripting.objects.Add(member);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadUsers2012_2016");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (usersReader != null)
                {
                    usersReader.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// Builds a Sql2005Type from each type row, including any bound default and rule, and
        /// stores every type in types by id when m_addObjects is set. Only types that the options
        /// and column 2 select are also made scriptable. When the DataTypes bit is clear the method
        /// returns true without reading anything.
        /// </summary>
        internal bool ReloadTypes2005()
        {
            if ((m_reloadObjectListOptions & ReloadObjectListOptions.DataTypes) == 0)
            {
                return true;
            }

            // Progress starts only after the DataTypes check, so a skipped pass shows no progress
            // at all.
            InitProgress(Properties.Resources.RELOADDATATYPES, 1, 20, true);

            DbDataReader typesReader = null;
            try
            {
                typesReader = m_metadataSource.Types;
                while (typesReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    // The owning principal is looked up by the id in column 20 and the schema by
                    // the id in column 19. Both lookups can return null, and the fallbacks below
                    // depend on that.
                    Sql2005Type type = CreateObject(SqlObjClass.DataType) as Sql2005Type;
                    type.OwningPrincipal = m_scripting.GetMemberById((int)typesReader[20]) as ISql2005DatabasePrincipal;
                    type.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)typesReader[19]) as ISql2005Schema;
                    type.Id = (int)typesReader[0];
                    type.Db = m_metadataSource.Description;
                    type.Name = typesReader[1] as string;
                    type.Owner = string.Empty;
                    // The columns read here are 7 for the native type, 3 for precision, 4 for
                    // scale, 6 for xtype, 5 for nullability, 8 and 11 for the bound default and
                    // rule ids, 14 for the length, 15 for the collation and 16 for the assembly
                    // flag. The casts require byte, short, int and bool values in exactly these
                    // columns.
                    type.NativeType = typesReader[7] as string;
                    type.Precision = (byte)typesReader[3];
                    type.Scale = (byte)typesReader[4];
                    type.XType = (byte)typesReader[6];
                    type.AllowNulls = (bool)typesReader[5];
                    type.BoundDefaultId = (int)typesReader[8];
                    type.BoundRuleId = (int)typesReader[11];
                    type.MaxLength = (short)typesReader[14];
                    type.CollationName = typesReader[15] as string;
                    type.IsAssemblyType = (bool)typesReader[16];
                    // When the schema is not found its name comes from column 22. When the owner
                    // is not found the name in column 23 is stored as both Owner, which was just
                    // cleared, and OwningPrincipalName.
                    if (type.Schema == null)
                    {
                        type.SchemaName = typesReader[22] as string;
                    }
                    if (type.OwningPrincipal == null)
                    {
                        string name = typesReader[23] as string;
                        type.Owner = name;
                        type.OwningPrincipalName = name;
                    }

                    // For assembly types the assembly id, class and name are read from columns 18,
                    // 17 and 21. NativeType and MaxLength are then overwritten with nvarchar and
                    // 8000, replacing the values taken from columns 7 and 14.
                    if (type.IsAssemblyType)
                    {
                        type.AssemblyId = (int)typesReader[18];
                        type.AssemblyClass = typesReader[17] as string;
                        type.AssemblyName = typesReader[21] as string;
                        type.NativeType = "nvarchar";
                        type.MaxLength = 8000;
                    }

                    // A bound default is attached only when its id is greater than 0 and the name
                    // in column 9 is neither null nor empty. Its owner name comes from column 10
                    // and its Parent is the type itself.
                    if (type.BoundDefaultId > 0)
                    {
                        string defaultName = typesReader[9] as string;
                        if (!string.IsNullOrEmpty(defaultName))
                        {
                            SqlBoundDefault bnDef = new SqlBoundDefault();
                            bnDef.Id = type.BoundDefaultId;
                            bnDef.Name = defaultName;
                            bnDef.OwnerName = typesReader[10] as string;
                            bnDef.Parent = type;
                            bnDef.Formater = FormatProvider;
                            type.BoundDefault = bnDef;
                        }
                    }

                    // The bound rule follows the same rule, using column 12 for the name and
                    // column 13 for the owner.
                    if (type.BoundRuleId > 0)
                    {
                        string defaultName = typesReader[12] as string;
                        if (!string.IsNullOrEmpty(defaultName))
                        {
                            SqlBoundRule bnDef = new SqlBoundRule();
                            bnDef.Id = type.BoundRuleId;
                            bnDef.Name = defaultName;
                            bnDef.OwnerName = typesReader[13] as string;
                            bnDef.Parent = type;
                            bnDef.Formater = FormatProvider;
                            type.BoundRule = bnDef;
                        }
                    }

                    // RebuildKey runs after every field has been set, so the key includes the
                    // final name and schema.
                    type.Formater = FormatProvider;
                    type.RebuildKey();
                    if (m_addObjects)
                    {
                        // A type is made scriptable only when LoadDataTypes is set, column 2 is
                        // true and its name is not sysname, compared ordinally. Every type still
                        // goes into types by id, so lookups can find it either way.
                        if (FormatProvider.Options.LoadDataTypes && (bool)typesReader[2] && type.Name != "sysname")
                        {
                            (m_scripting.DataTypes as SqlObjectsCollection).Add(type);
                            m_scripting.objects.Add(type);
                            m_scripting.objectsById.Add(type);
                        }
                        m_scripting.types.Add(type.Id, type);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadTypes2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (typesReader != null)
                {
                    typesReader.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// Loads types like ReloadTypes2005, with a different column layout. It creates types
        /// through CreateType200x, reads the table-type columns, reads memory optimization for
        /// Sql2014Type, and also keeps hierarchyid out of the scriptable list.
        /// </summary>
        internal bool ReloadTypes2008_2014()
        {
            if ((m_reloadObjectListOptions & ReloadObjectListOptions.DataTypes) == 0)
            {
                return true;
            }

            // Progress starts only when the DataTypes bit is set; otherwise the method has already
            // returned true.
            InitProgress(Properties.Resources.RELOADDATATYPES, 1, 20, true);

            DbDataReader typesReader = null;
            try
            {
                typesReader = m_metadataSource.Types;
                while (typesReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    // The owner comes from the id in column 20 and the schema from the id in
                    // column 19. The scalar columns 0 to 16 match the 2005 layout.
                    Sql2008Type type = CreateType200x() as Sql2008Type;
                    type.OwningPrincipal = m_scripting.GetMemberById((int)typesReader[20]) as ISql2005DatabasePrincipal;
                    type.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)typesReader[19]) as ISql2005Schema;
                    type.Id = (int)typesReader[0];
                    type.Db = m_metadataSource.Description;
                    type.Name = typesReader[1] as string;
                    type.Owner = string.Empty;
                    type.NativeType = typesReader[7] as string;
                    type.Precision = (byte)typesReader[3];
                    type.Scale = (byte)typesReader[4];
                    type.XType = (byte)typesReader[6];
                    type.AllowNulls = (bool)typesReader[5];
                    type.BoundDefaultId = (int)typesReader[8];
                    type.BoundRuleId = (int)typesReader[11];
                    type.MaxLength = (short)typesReader[14];
                    type.CollationName = typesReader[15] as string;
                    type.IsAssemblyType = (bool)typesReader[16];
                    // In this layout the fallback schema name is in column 24 and the fallback
                    // owner name in column 25, not in columns 22 and 23.
                    if (type.Schema == null)
                    {
                        type.SchemaName = typesReader[24] as string;
                    }
                    if (type.OwningPrincipal == null)
                    {
                        string name = typesReader[25] as string;
                        type.Owner = name;
                        type.OwningPrincipalName = name;
                    }

                    // Assembly types take their details from columns 18, 17 and 21, and are forced
                    // to nvarchar with a length of 8000.
                    if (type.IsAssemblyType)
                    {
                        type.AssemblyId = (int)typesReader[18];
                        type.AssemblyClass = typesReader[17] as string;
                        type.AssemblyName = typesReader[21] as string;
                        type.NativeType = "nvarchar";
                        type.MaxLength = 8000;
                    }

                    // The bound default and rule are attached under the same conditions as in
                    // ReloadTypes2005: an id greater than 0 and a name that is neither null nor
                    // empty.
                    if (type.BoundDefaultId > 0)
                    {
                        string defaultName = typesReader[9] as string;
                        if (!string.IsNullOrEmpty(defaultName))
                        {
                            SqlBoundDefault bnDef = new SqlBoundDefault();
                            bnDef.Id = type.BoundDefaultId;
                            bnDef.Name = defaultName;
                            bnDef.OwnerName = typesReader[10] as string;
                            bnDef.Parent = type;
                            bnDef.Formater = FormatProvider;
                            type.BoundDefault = bnDef;
                        }
                    }

                    if (type.BoundRuleId > 0)
                    {
                        string defaultName = typesReader[12] as string;
                        if (!string.IsNullOrEmpty(defaultName))
                        {
                            SqlBoundRule bnDef = new SqlBoundRule();
                            bnDef.Id = type.BoundRuleId;
                            bnDef.Name = defaultName;
                            bnDef.OwnerName = typesReader[13] as string;
                            bnDef.Parent = type;
                            bnDef.Formater = FormatProvider;
                            type.BoundRule = bnDef;
                        }
                    }

                    // Column 22 flags a table type and column 23 holds the id of its table object.
                    type.IsTableType = (bool)typesReader[22];
                    type.TypeTableObjectId = (int)typesReader[23];
                    // Column 26 is read only when the created type is a Sql2014Type, so the reader
                    // must supply it for those types.
                    Sql2014Type sql2014Type = type as Sql2014Type;
                    
                    if (sql2014Type != null)
                    {

                        sql2014Type.IsMemoryOptimized = (bool)typesReader[26];
                    }
                    
                    
                    // The key is rebuilt after every field has been set.
                    type.Formater = FormatProvider;
                    type.RebuildKey();
                    if (m_addObjects)
                    {
                        // The scriptable list leaves out sysname and hierarchyid, and also any
                        // type whose column 2 is false. Every type is still stored in types by id.
                        if (FormatProvider.Options.LoadDataTypes && (bool)typesReader[2] && type.Name != "sysname" && type.Name != "hierarchyid")
                        {
                            (m_scripting.DataTypes as SqlObjectsCollection).Add(type);
                            m_scripting.objects.Add(type);
                            m_scripting.objectsById.Add(type);
                        }
                        m_scripting.types.Add(type.Id, type);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadTypes2008_2014");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (typesReader != null)
                {
                    typesReader.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Classifies each data space row as a filegroup or a partition scheme, sets its shared
        /// fields and registers it. Every data space is passed to AddFilegroup, and partition
        /// schemes are also registered as such when the options load them. The method returns true
        /// after the last row.
        /// </summary>
        internal bool ReloadDataSpaces200x()
        {
            InitProgress(Properties.Resources.RELOADDATASPACES, 1, 20, true);

            DbDataReader dataSpaceReader = null;
            try
            {
                dataSpaceReader = m_metadataSource.DataSpaces;
                while (dataSpaceReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    Sql2005DataSpace dataSpace;
                    // The type codes FG, FD and FX become filegroups. Any other value, null
                    // included, becomes a partition scheme.
                    if (dataSpaceReader[DataSpaces2005.DATA_SPACE_TYPE] as string == "FG" || dataSpaceReader[DataSpaces2005.DATA_SPACE_TYPE] as string== "FD" || dataSpaceReader[DataSpaces2005.DATA_SPACE_TYPE] as string ==  "FX")
                    {
                        dataSpace = CreateFileGroup200x();
                        // FD sets IsFileStream only when the created filegroup is a
                        // Sql2008FileGroup, and FX sets IsMemoryOptimizedData only on a
                        // Sql2014FileGroup. For any other filegroup type the flag is simply not
                        // set.
                        if (dataSpaceReader[DataSpaces2005.DATA_SPACE_TYPE] as string == "FD")
                        {
                            Sql2008FileGroup filegroupSql2008 = dataSpace as Sql2008FileGroup;
                            if (filegroupSql2008 != null)
                                filegroupSql2008.IsFileStream = true;
                        }                        
                        else if (dataSpaceReader[DataSpaces2005.DATA_SPACE_TYPE] as string == "FX")
                        {
                            //type = "FX" is Memory Optimized File Group
                            Sql2014FileGroup filegroupSql2014 = dataSpace as Sql2014FileGroup;
                            if (filegroupSql2014 != null)
                                filegroupSql2014.IsMemoryOptimizedData = true;
                        }
                    }
                    else
                    {
                        dataSpace = CreatePartitionScheme200x();
                    }

                    // The id, name, default flag and read-only flag are read through the named
                    // DataSpaces2005 columns. Owner is cleared for every data space.
                    dataSpace.Id = (int)dataSpaceReader[DataSpaces2005.DATA_SPACE_ID];
                    dataSpace.Name = dataSpaceReader[DataSpaces2005.DATA_SPACE_NAME] as string;
                    dataSpace.Owner = string.Empty;
                    dataSpace.Formater = FormatProvider;
                    dataSpace.IsDefault = (bool)dataSpaceReader[DataSpaces2005.IS_DEFAULT];
                    dataSpace.IsReadOnly = (bool)dataSpaceReader[DataSpaces2005.IS_READONLY];
                    if (m_addObjects)
                    {
                        // Partition schemes are also passed to AddFilegroup, and are registered by
                        // id with AddPartitionScheme as well when Load[PartitionScheme] is set.
                        // That is what lets the later table and partition scheme passes find them
                        // by id.
                        m_scripting.AddFilegroup(dataSpace);
                        if (dataSpace is Sql2005PartitionScheme && FormatProvider.Options.Load[SqlObjClass.PartitionScheme])
                        {
                            m_scripting.AddPartitionScheme(dataSpace);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadDataSpaces200x");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (dataSpaceReader != null)
                {
                    dataSpaceReader.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// Attaches partition functions and filegroups to partition schemes that
        /// ReloadDataSpaces200x has already registered. Each row pairs one scheme with one
        /// filegroup, so a scheme with three filegroups arrives as three rows and ends with three
        /// FileGroupIds, in reader order. Rows whose scheme id is not registered are ignored.
        /// Nothing is read unless partition schemes are being loaded.
        /// </summary>
        internal void ReloadPartitionSchemes2005()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.PartitionScheme])
            {
                return;
            }

            // Progress starts only when partition schemes are being loaded.
            InitProgress(Properties.Resources.RELOADPARTITIONSCHEMES, 1, 20, true);

            DbDataReader partitionSchemeReader = null;
            try
            {
                partitionSchemeReader = m_metadataSource.PartitionsSchemas;
                while (partitionSchemeReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    // The scheme is looked up by the data space id. A scheme that was not
                    // registered, for example because m_addObjects was off, makes the row do
                    // nothing.
                    Sql2005PartitionScheme partitionScheme = m_scripting.GetObject(SqlObjClass.PartitionScheme, (int)partitionSchemeReader[PartitionSchemas2005.DATA_SPACE_ID]) as Sql2005PartitionScheme;
                    if (partitionScheme != null)
                    {
                        // The function is resolved on the first row of a scheme. While the lookup
                        // keeps returning null, every further row for that scheme tries again and
                        // rewrites the function name and fanout from its own row.
                        if (partitionScheme.PartitionFunction == null)
                        {
                            partitionScheme.FunctionId = (int)partitionSchemeReader[PartitionSchemas2005.FUNCTION_ID];
                            partitionScheme.PartitionFunction = m_scripting.GetObject(SqlObjClass.PartitionFunction, partitionScheme.FunctionId) as Sql2005PartitionFunction;
                            // When the function is not loaded, only its name from FUNCTION_NAME and
                            // its fanout from FANOUT are kept.
                            if (partitionScheme.PartitionFunction == null)
                            {
                                partitionScheme.PartitionFunctionName = partitionSchemeReader[PartitionSchemas2005.FUNCTION_NAME] as string;
                                partitionScheme.PartitionFunctionFanout = (int)partitionSchemeReader[PartitionSchemas2005.FANOUT];
                            }
                        }
                        // Each row's filegroup id is recorded, and the filegroup found by
                        // GetFileGroupById is added to the scheme.
                        int fileGroupId = (int)partitionSchemeReader[PartitionSchemas2005.FILEGROUP_ID];
                        partitionScheme.FileGroupIds.Add(fileGroupId);
                        partitionScheme.AddFilegroup(m_scripting.GetFileGroupById(fileGroupId));
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadPartitionSchemes2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (partitionSchemeReader != null)
                {
                    partitionSchemeReader.Close();
                }
            }
        }

        /// <summary>
        /// Copies storage, identity, replication and row-count details onto tables that are already
        /// registered as top objects. Rows whose id does not resolve to a Sql2005Table are ignored.
        /// Nothing is read unless LoadTables is set.
        /// </summary>
        internal void ReloadTablesMetadata2005()
        {
            if (!FormatProvider.Options.LoadTables)
            {
                return;
            }

            // Progress starts only when tables are being loaded.
            InitProgress(Properties.Resources.RELOADTABLESMETADATA, 1, 20, true);

            DbDataReader tableReader = null;
            try
            {
                tableReader = m_metadataSource.Tables;
                while (tableReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    // Column 0 holds the table id. It is matched against the top objects
                    // registered by the objects pass.
                    int id = (int)tableReader[0];
                    Sql2005Table table = m_scripting.GetTopObjectById(id) as Sql2005Table;
                    if (table != null)
                    {
                        // ANSI padding is on only when the int in column 12 equals 1. Column 4
                        // holds the identity increment and column 3 the seed, and both must be
                        // decimals.
                        table.IsAnsiPaddingOn = ((int)tableReader[12] == 1);
                        table.IdentIncr = (decimal)tableReader[4];
                        table.IdentSeed = (decimal)tableReader[3];
                        // The data space id in column 1 is looked up both as a filegroup and as a
                        // partition scheme. Column 2 gives the image filegroup id and column 5 the
                        // filestream filegroup id.
                        int fileGroupId = (int)tableReader[1];
                        table.FileGroupId = fileGroupId;
                        table.FileGroup = m_scripting.GetFileGroupById(fileGroupId);
                        table.PartitionScheme = m_scripting.GetObject(SqlObjClass.PartitionScheme, fileGroupId) as Sql2005PartitionScheme;
                        table.FileGroupImageId = (int)tableReader[2];
                        table.FileGroupImage = m_scripting.GetFileGroupById(table.FileGroupImageId);
                        table.FileStreamGroup = m_scripting.GetFileGroupById((int)tableReader[5]);
                        table.RowCount = 0;
                        // Columns 6 to 11 and 13 carry the bulk-load lock, replication, merge,
                        // subscription and text-in-row settings. Column 14 holds the row count and
                        // must be a long.
                        table.LockOnBulkLoad = (bool)tableReader[6];
                        table.IsReplicated = (bool)tableReader[7];
                        table.HasReplicationFilter = (bool)tableReader[8];
                        table.IsMergePublished = (bool)tableReader[9];
                        table.IsSyncTranSubscribed = (bool)tableReader[10];
                        table.TextInRowLimit = (int)tableReader[11];
                        table.LargeValueTypesOutOfRow = (bool)tableReader[13];
                        table.RowCount = (long)tableReader[14];
                        table.FileGroupName = tableReader[15] as string;
                        // Column 16 decides which name field receives the data space name from
                        // column 15. If it is true and column 15 holds PS_Orders,
                        // PartitionSchemaName becomes PS_Orders and FileGroupImageName is left
                        // empty. If it is false, PartitionSchemaName is empty and
                        // FileGroupImageName comes from column 17.
                        bool isPartitionScheme = (bool)tableReader[16];
                        table.PartitionSchemaName = isPartitionScheme ? table.FileGroupName : string.Empty;
                        table.FileGroupImageName = isPartitionScheme ? string.Empty : tableReader[17] as string;
                        table.FileStreamGroupName = tableReader[18] as string;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadTablesMetadata2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
            }
        }

        /// <summary>
        /// Does the same work as ReloadTablesMetadata2005 for Sql2008Table objects, using a layout
        /// in which the name columns move to 19 to 23. It also reads lock escalation, change
        /// tracking and the CDC flag.
        /// </summary>
        internal void ReloadTablesMetadata2008()
        {
            if (!FormatProvider.Options.LoadTables)
            {
                return;
            }

            // Progress starts only when tables are being loaded.
            InitProgress(Properties.Resources.RELOADTABLESMETADATA, 1, 20, true);

            DbDataReader tableReader = null;
            try
            {
                tableReader = m_metadataSource.Tables;
                while (tableReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    // Column 0 holds the table id. Ids that do not resolve to a Sql2008Table are
                    // ignored.
                    int id = (int)tableReader[0];
                    Sql2008Table table = m_scripting.GetTopObjectById(id) as Sql2008Table;
                    if (table != null)
                    {
                        table.IsAnsiPaddingOn = ((int)tableReader[12] == 1);
                        table.IdentIncr = (decimal)tableReader[4];
                        table.IdentSeed = (decimal)tableReader[3];
                        // Column 1 holds the data space id, which is looked up both as a filegroup
                        // and as a partition scheme, as in the 2005 reader.
                        int fileGroupId = (int)tableReader[1];
                        table.FileGroupId = fileGroupId;
                        table.FileGroup = m_scripting.GetFileGroupById(fileGroupId);
                        table.PartitionScheme = m_scripting.GetObject(SqlObjClass.PartitionScheme, fileGroupId) as Sql2005PartitionScheme;
                        table.FileGroupImageId = (int)tableReader[2];
                        table.FileGroupImage = m_scripting.GetFileGroupById(table.FileGroupImageId);
                        table.FileStreamGroup = m_scripting.GetFileGroupById((int)tableReader[5]);
                        // Column 19 holds the data space name and column 20 the default flag.
                        // Column 21 decides whether that name goes to PartitionSchemaName or
                        // whether the image filegroup name is taken from column 22.
                        table.FileGroupName = tableReader[19] as string;
                        table.FileGroupIsDefault = (bool)tableReader[20];
                        bool isPartitionScheme = (bool)tableReader[21];
                        table.PartitionSchemaName = isPartitionScheme ? table.FileGroupName : string.Empty;
                        table.FileGroupImageName = isPartitionScheme ? string.Empty : tableReader[22] as string;
                        table.FileStreamGroupName = tableReader[23] as string;                        
                        
                        table.RowCount = 0;
                        // Columns 6 to 11 and 13 match the 2005 layout, and column 14 holds the
                        // row count as a long.
                        table.LockOnBulkLoad = (bool)tableReader[6];
                        table.IsReplicated = (bool)tableReader[7];
                        table.HasReplicationFilter = (bool)tableReader[8];
                        table.IsMergePublished = (bool)tableReader[9];
                        table.IsSyncTranSubscribed = (bool)tableReader[10];
                        table.TextInRowLimit = (int)tableReader[11];
                        table.LargeValueTypesOutOfRow = (bool)tableReader[13];
                        table.RowCount = (long)tableReader[14];
                        // The table's Formater is read here, so it must already be set, which
                        // ReloadObjects2012 does when it creates the table. When
                        // IgnoreLockEscalation is set, column 15 is not read and LockEscalation
                        // keeps its earlier value.
                        if (!table.Formater.Options.IgnoreLockEscalation)
                        {
                            table.LockEscalation = tableReader[15] as string;
                        }
                        // Columns 16 and 17 carry the change-tracking settings and column 18 the
                        // table's CDC flag.
                        table.ChangeTrackingEnabled = (bool)tableReader[16];
                        table.TrackColumnsUpdatedEnabled = (bool)tableReader[17];
                        table.IsCDCEnabled = (bool)tableReader[18];
                        
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadTablesMetadata2008");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
            }
        }

        /// <summary>
        /// Attaches one capture-instance record per row to the table that the row names as its
        /// source. A table can therefore receive several records. This method calls no
        /// InitProgress, so IncrementProgress advances whichever progress was set up last. Nothing
        /// is read unless LoadTables is set.
        /// </summary>
        internal void ReloadCDCTablesInformationMetadata2008()
        {
            if (!FormatProvider.Options.LoadTables)
            {
                return;
            }            

            DbDataReader tableReader = null;
            try
            {
                tableReader = m_metadataSource.CDCTables;
                while (tableReader.Read())
                {
                    CheckCancel();
                    IncrementProgress(String.Empty);

                    // The table is found through the source object id column, while the record's
                    // own ObjectId comes from the separate object id column. Rows whose source
                    // does not resolve to a Sql2008Table are ignored.
                    int id = (int)tableReader[CDCTables2008.SOURCE_OBJECT_ID];
                    Sql2008Table table = m_scripting.GetTopObjectById(id) as Sql2008Table;
                    if (table != null)
                    {
                        // A fresh record is filled for each row, with the capture instance,
                        // net-change support, role, index and filegroup names, and is then handed
                        // to the table.
                        Sql2008CDCInformation cdcInfo = new Sql2008CDCInformation();
                        cdcInfo.ObjectId = (int)tableReader[CDCTables2008.OBJECT_ID];
                        cdcInfo.CaptureInstance = tableReader[CDCTables2008.CAPTURE_INSTANCE] as string;
                        cdcInfo.SupportNetChanges = (bool)tableReader[CDCTables2008.SUPPORTS_NET_CHANGES];
                        cdcInfo.RoleName = tableReader[CDCTables2008.ROLE_NAME] as string;
                        cdcInfo.IndexName = tableReader[CDCTables2008.INDEX_NAME] as string;
                        cdcInfo.FilegroupName = tableReader[CDCTables2008.FILEGROUP_NAME] as string;

                        // AddCDCInformation is called once for each matching row, so the table
                        // holds its records in the order they were read.
                        table.AddCDCInformation(cdcInfo);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Trace("ReloadCDCTablesInformationMetadata2008");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (tableReader != null)
                {
                    tableReader.Close();
                }
            }
        }
        #endregion
    }
}
