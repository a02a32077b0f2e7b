/*
 * Wraps a database function, which is either a scalar, inline or table function or a CLR
 * aggregate. It combines scripter metadata in ScripterFunction with SMO objects that are looked up
 * lazily by name and schema. A function counts as an aggregate when ScripterFunction is a
 * Sql2005Aggregate. Aggregates use the SMO aggregate object, and most properties that exist only
 * for functions return an empty string, false or MinValue for them. All other functions go through
 * the SMO UserDefinedFunction. Columns, parameters, extended properties, class name and return
 * data type are built on first access and cached, while the permission methods hand SMO results to
 * ObjectPermissionInfo.CreateFromSmo. The collection wraps every non-system function of the
 * database.
 */
using SelsaRen.Common.Scripting;
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedFunction : SchemaSqlObject, IScriptable
    {
        /// <summary>
        /// Both SMO fields start as null and are filled by SmoUserDefinedFunction and SmoAggregate
        /// the first time those properties are read.
        /// </summary>
        Microsoft.SqlServer.Management.Smo.UserDefinedFunction smoUdf;
        Microsoft.SqlServer.Management.Smo.UserDefinedAggregate smoAggregate;

        /// <summary>
        /// Null means ClassName has not been computed yet. Once computed it holds the class name,
        /// or an empty string for non-assembly functions.
        /// </summary>
        string className;
        ColumnCollection columns;
        /// <summary>
        /// Filled only for scalar functions and aggregates; it stays null for every other function
        /// type.
        /// </summary>
        DataType dataType;
        ExtendedPropertyCollection extendedProperties;
        UserDefinedFunctionParameterCollection parameters;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="f"></param>
        /// <param name="db"></param>
        internal UserDefinedFunction(Sql2005Function f, Database db) : base(db, f)
        {
            ScripterFunction = f;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool AnsiNullsStatus
        {
            get { return ScripterFunction.IsAnsiNullsOn; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string AssemblyName
        {
            get
            {
                // Only scripter functions that implement ISql2005AssemblyModule carry assembly
                // details; every other function yields an empty string. Unlike ClassName, this
                // value is recomputed on each read.
                ISql2005AssemblyModule aseemblyModule = ScripterFunction as ISql2005AssemblyModule;
                if (aseemblyModule == null)
                {

                    return string.Empty;
                }
                return aseemblyModule.AssemblyName;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ClassName
        {
            get
            {
                // The value is computed once, and an empty result is also cached, because only
                // null triggers the computation.
                if (className == null)
                {
                    ISql2005AssemblyModule aseemblyModule = ScripterFunction as ISql2005AssemblyModule;
                    if (aseemblyModule == null)
                    {
                        className = string.Empty;
                    }
                    else
                    {
                        className = aseemblyModule.AssemblyClass;
                    }
                }
                return className;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ColumnCollection Columns
        {
            get
            {
                // Built once, from the scripter's columns, with this function and its Parent as
                // owners.
                if (columns == null)
                    columns = new ColumnCollection(ScripterFunction.Columns, this, Parent);

                return columns;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime CreateDate
        {
            get { return ScripterFunction.CreateDate; }
        }

        /// <summary>
        /// 
        /// </summary>
        public DataType DataType
        {
            get
            {
                // FunctionType is read first, and for non-aggregates that reads SMO. A scalar
                // function prefers the scripter's return parameter and falls back to the SMO
                // function's DataType only when the scripter has none.
                if (FunctionType == UserDefinedFunctionType.Scalar)
                {
                    if (dataType == null)
                    {
                        if (ScripterFunction.ReturnParameter == null)
                        {
                            dataType = new DataType(SmoUserDefinedFunction.DataType);
                        }
                        else
                        {
                            dataType = new DataType((Sql2005Parameter)ScripterFunction.ReturnParameter, Database);
                        }
                    }
                }
                else
                    if (FunctionType == UserDefinedFunctionType.Aggregate)
                    {
                        // Aggregates follow the same order, but the fallback is the SMO
                        // aggregate's DataType.
                        if (dataType == null)
                        {
                            if (ScripterFunction.ReturnParameter == null)
                            {
                                dataType = new DataType(SmoAggregate.DataType);
                            }
                            else
                            {
                                dataType = new DataType((Sql2005Parameter)ScripterFunction.ReturnParameter, Database);
                            }
                        }
                    }

                // Null for inline, table and unknown function types, because no branch above
                // assigns dataType for them.
                return dataType;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime DateLastModified
        {
            get
            {
                // Older servers get DateTime.MinValue as the result, and SMO is never queried.
                if (!Database.Parent.IsSql2005OrGreater)
                    return DateTime.MinValue;

                // Aggregates read the date from the SMO aggregate; every other function reads it
                // from the SMO function object.
                if (FunctionType == UserDefinedFunctionType.Aggregate)
                    return SmoAggregate.DateLastModified;

                return SmoUserDefinedFunction.DateLastModified;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ExecutionContext ExecutionContext
        {
            get
            {
                // ExecuteAsPrincipalId holds either one of the ExecuteAsType markers, which map
                // directly to Caller or Owner, or some other id that is handled after the switch.
                switch (ScripterFunction.ExecuteAsPrincipalId)
                {
                    case ExecuteAsType.EXECUTE_AS_CALLER:
                    {
                        return Enforce.SqlServer.ExecutionContext.Caller;
                    }
                    case ExecuteAsType.EXECUTE_AS_OWNER:
                    {
                        return Enforce.SqlServer.ExecutionContext.Owner;
                    }
                }

                // Any other id is treated as a principal. For example, ids 5 and 5 give Self,
                // while an ExecuteAsPrincipalId of 7 with an owner of 5 gives ExecuteAsUser.
                if (ScripterFunction.ExecuteAsPrincipalId == ScripterFunction.OwningPrincipalId)
                {
                        return Enforce.SqlServer.ExecutionContext.Self;
                }
                else
                {
                    return Enforce.SqlServer.ExecutionContext.ExecuteAsUser;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ExecutionContextPrincipal
        {
            get
            {
                // Older servers and aggregates both get an empty string without any SMO call.
                if (!Parent.Parent.IsSql2005OrGreater || FunctionType == UserDefinedFunctionType.Aggregate)
                {
                    return string.Empty;
                }
                else
                {
                    // A negative id also gives an empty string; only a non-negative id asks SMO
                    // for the principal name.
                    if (ScripterFunction.ExecuteAsPrincipalId < 0)
                        return string.Empty;
                    else
                        return SmoUserDefinedFunction.ExecutionContextPrincipal;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                    extendedProperties = new ExtendedPropertyCollection(ScripterFunction, this);

                return extendedProperties;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UserDefinedFunctionType FunctionType
        {
            get
            {
                // The aggregate test must run first, because the switch below reads the SMO
                // function collection. That collection is indexed for functions, and aggregates
                // are looked up separately in SmoAggregate.
                if (ScripterFunction is Sql2005Aggregate)
                {
                    return UserDefinedFunctionType.Aggregate;
                }

                switch(SmoUserDefinedFunction.FunctionType)
                {
                    case Microsoft.SqlServer.Management.Smo.UserDefinedFunctionType.Inline:
                    {
                        return SqlServer.UserDefinedFunctionType.Inline;
                    }
                    case Microsoft.SqlServer.Management.Smo.UserDefinedFunctionType.Scalar:
                    {
                        return SqlServer.UserDefinedFunctionType.Scalar;
                    }
                    case Microsoft.SqlServer.Management.Smo.UserDefinedFunctionType.Table:
                    {
                        return SqlServer.UserDefinedFunctionType.Table;
                    }
                    // Any SMO function type other than Inline, Scalar or Table maps to Unknown.
                    default:
                    {
                        return SqlServer.UserDefinedFunctionType.Unknown;
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ID
        {
            get { return ScripterFunction.Id; }
        }

        /// <summary>
        /// 
        /// </summary>
        public ImplementationType ImplementationType
        {
            get
            {
                // SqlClr is chosen exactly when the scripter object implements
                // ISql2005AssemblyModule; everything else is TransactSql.
                ISql2005AssemblyModule function = ScripterFunction as ISql2005AssemblyModule;

                if (function != null)
                {
                    return ImplementationType.SqlClr;
                }
                return ImplementationType.TransactSql;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsDeterministic
        {
            get
            {
                // Aggregates are reported as non-deterministic without consulting SMO.
                if (ScripterFunction is Sql2005Aggregate)
                {
                    return false;
                }
                return SmoUserDefinedFunction.IsDeterministic;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsEncrypted
        {
            get { return ScripterFunction.IsEncripted; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsSchemaBound
        {
            get { return ScripterFunction.IsSchemaBound; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsSchemaOwned
        {
            get
            {
                // On servers older than SQL Server 2005 this returns false without touching SMO.
                if (!Parent.Parent.IsSql2005OrGreater) return false;
                return SmoUserDefinedFunction.IsSchemaOwned;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsSystemObject
        {
            get { return ScripterFunction.IsSystemObject; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string MethodName
        {
            get
            {
                // Functions without assembly details return an empty string.
                ISql2005AssemblyModule aseemblyModule = ScripterFunction as ISql2005AssemblyModule;

                if (aseemblyModule != null)
                {
                    return aseemblyModule.AssemblyMethod;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UserDefinedFunctionParameterCollection Parameters
        {
            get
            {
                // Built on first access from ScripterFunction.Parameters and reused afterwards.
                if (parameters == null)
                    parameters = new UserDefinedFunctionParameterCollection(this);

                return parameters;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return Parent; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool QuotedIdentifierStatus
        {
            get { return ScripterFunction.IsQuotedIdentifierOn;}
        }

        /// <summary>
        /// 
        /// </summary>
        public bool ReturnsNullOnNullInput
        {
            get { return ScripterFunction.NullOnNullInput; }
        }

        internal Sql2005Function ScripterFunction
        {
            get;
            private set;
        }

        internal Microsoft.SqlServer.Management.Smo.UserDefinedAggregate SmoAggregate
        {
            get
            {
                if (smoAggregate == null)
                {
                    // Indexed by Name and Schema. A null result is not cached, so the next read
                    // looks it up again.
                    smoAggregate = Database.SmoDatabase.UserDefinedAggregates[Name, Schema];
                }

                return smoAggregate;
            }
        }
 
        internal Microsoft.SqlServer.Management.Smo.UserDefinedFunction SmoUserDefinedFunction
        {
            get
            {
                if (smoUdf == null)
                {
                    // Indexed by Name and the scripter's SchemaName. As with the aggregate, the
                    // object is cached only once the lookup returns non-null.
                    smoUdf = Database.SmoDatabase.UserDefinedFunctions[Name, ScripterFunction.SchemaName];
                }

                return smoUdf;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.UserDefinedFunction; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TableVariableName
        {
            get
            { 
                // Aggregates get an empty string here and in TextBody and TextHeader, and false in
                // TextMode. Every other function type reads these values from the SMO function.
                if(FunctionType == UserDefinedFunctionType.Aggregate)
                    return string.Empty;
                return SmoUserDefinedFunction.TableVariableName; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TextBody
        {
            get
            {
                if (FunctionType == UserDefinedFunctionType.Aggregate)
                    return string.Empty;
                return SmoUserDefinedFunction.TextBody;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TextHeader
        {
            get
            {
                if (FunctionType == UserDefinedFunctionType.Aggregate)
                    return string.Empty;
                return SmoUserDefinedFunction.TextHeader;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool TextMode
        {
            get
            {
                if (FunctionType == UserDefinedFunctionType.Aggregate)
                    return false;
                return SmoUserDefinedFunction.TextMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string Script()
        {
            string ddl;
            // The scripter fills ddl through the out parameter with the CREATE script. The value
            // is returned as it is, without going through GetDdlScript.
            ScripterFunction.ScriptCreate(out ddl);
            return ddl;
        }

        #region ObjectPermissions

        /// <summary>
        /// Returns column permissions on the object, unfiltered.
        /// </summary>
        /// <returns>ObjectPermissionInfo array describing column permissions.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions()
        {
            // Each permission overload follows one pattern. SMO enumerates the permissions, either
            // all of them or those for one grantee name, and CreateFromSmo converts the result,
            // using the permission set as a filter; here no set is passed.
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumColumnPermissions(), null);
        }

        /// <summary>
        /// Returns column permissions on the object filtered to include only selected permissions.
        /// </summary>
        /// <param name="permissions">Permission set which contains permissions which have to be present in the returned enumeration of permissions.</param>
        /// <returns>ObjectPermissionInfo array describing column permissions.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumColumnPermissions(), permissions);
        }

        /// <summary>
        /// Returns column permissions on the object filtered to include only permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <returns>ObjectPermissionInfo array describing column permissions.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumColumnPermissions(granteeName), null);
        }

        /// <summary>
        /// Returns column permissions on the object filtered to include only selected permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <param name="permissions">Permission set of column permissions that are included in the list.</param>
        /// <returns>ObjectPermissionInfo array describing column permissions given to the grantee.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumColumnPermissions(granteeName), permissions);
        }

        /// <summary>
        /// Returns object permissions on the object, unfiltered.
        /// </summary>
        /// <returns>ObjectPermissionInfo array describing object permissions.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions()
        {
            // Object permissions follow the same pattern as the column permissions above, but read
            // EnumObjectPermissions from the SMO function.
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumObjectPermissions(), null);
        }

        /// <summary>
        /// Returns object permissions on the object filtered to include only selected permissions.
        /// </summary>
        /// <param name="permissions">Permission set which contains permissions which have to be present in the returned enumeration of permissions.</param>
        /// <returns>ObjectPermissionInfo array describing object permissions.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumObjectPermissions(), permissions);
        }

        /// <summary>
        /// Returns object permissions on the object filtered to include only permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <returns>ObjectPermissionInfo array describing object permissions.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumObjectPermissions(granteeName), null);
        }

        /// <summary>
        /// Returns object permissions on the object filtered to include only selected permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <param name="permissions">Permission set of object permissions that are included in the list.</param>
        /// <returns>ObjectPermissionInfo array describing object permissions given to the grantee.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoUserDefinedFunction.EnumObjectPermissions(granteeName), permissions);
        }

        #endregion

    }


    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedFunctionCollection : SqlObjectsBase<UserDefinedFunction>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aDatabase"></param>
        internal UserDefinedFunctionCollection(Database aDatabase)
        {
            Parent = aDatabase;

            // Every function the scripter lists for the database is considered.
            foreach (Sql2005Function t in aDatabase.Scripter.Functions)
            {
                // System functions are left out, so the collection holds only user functions.
                if (t.IsSystemObject) continue;
                Add(new UserDefinedFunction(t, aDatabase));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UserDefinedFunction ActiveUserDefinedFunction
        {
            // The constructor never assigns this; it stays null until a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Database Parent
        {
            get;
            private set;
        }
    }
}
