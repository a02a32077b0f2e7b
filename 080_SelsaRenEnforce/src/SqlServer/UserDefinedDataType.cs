/*
 * Exposes a user-defined alias data type by combining two sources. Most values are read directly
 * from scripter metadata held in ScripterDataType. The identity, schema-owned and variable-length
 * flags come from an SMO object, which is looked up by name and schema on first use and then
 * cached. The bound default and the bound rule are found lazily by scanning the owning database's
 * Defaults and Rules collections, and a match is kept once found. The companion collection creates
 * one wrapper for each scripter data type of the database, leaving out assembly types and table
 * types.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedDataType : SchemaSqlObject, IScriptable
    {
        /// <summary>
        /// Null until SmoDT first fills it.
        /// </summary>
        Microsoft.SqlServer.Management.Smo.UserDefinedDataType smoDT;

        /// <summary>
        /// Cache for the Default getter. If no default in the database matches, it stays null and
        /// the scan runs again on every access while the scripter still reports a bound default.
        /// </summary>
        Default boundDefault;
        ExtendedPropertyCollection extendedProperties;
        Rule rule;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="db"></param>
        internal UserDefinedDataType(Sql2005Type obj, Database db) : base(db, obj)
        {
            ScripterDataType = obj;
            // Precision is derived once, from the native type name and the raw precision, by
            // DataType.GetPrecisionFromDataType. The other numeric properties instead read through
            // to the scripter on each access.
            NumericPrecision = DataType.GetPrecisionFromDataType(obj.NativeType, obj.Precision);
        }

        /// <summary>
        /// 
        /// </summary>
        public bool AllowIdentity
        {
            get { return SmoDT.AllowIdentity; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Collation
        {
            get { return ScripterDataType.CollationName; }
        }

        /// <summary>
        /// 
        /// </summary>
        public Default Default
        {
            get 
            {
                // The search runs only when the scripter reports a bound default and nothing is
                // cached yet. Each default is matched by comparing its scripter id with
                // BoundDefaultId, and the first match ends the loop.
                if (ScripterDataType.BoundDefault != null && boundDefault == null)
                {
                    foreach (Default d in Database.Defaults)
                    {
                        if (d.ScripterDefault.Id == ScripterDataType.BoundDefaultId)
                        {
                            boundDefault = d;
                            break;
                        }
                    }
                }
                return boundDefault; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string DefaultSchema
        {
            get
            {
                // Reading Default here can trigger the database scan. When nothing is bound or
                // found, the result is an empty string rather than null.
                if (Default == null)
                    return string.Empty;
                return Default.Schema;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get 
            {
                // Built on first access and reused on every later access.
                if (extendedProperties == null)
                    extendedProperties = new ExtendedPropertyCollection(ScripterDataType, this);

                return extendedProperties; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ID
        {
            get { return ScripterDataType.Id; }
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
                return SmoDT.IsSchemaOwned;
            }
        }

        internal override string Key
        {
            get { return ScripterDataType.QualifiedName; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int Length
        {
            get
            {
                // A negative MaxLength, such as -1, is passed through unchanged. Otherwise the
                // value comes from GetCharTypeLength, so Length and MaxLength can differ when
                // MaxLength is positive.
                if (ScripterDataType.MaxLength < 0)
                {
                    return ScripterDataType.MaxLength;
                }
                else
                {
                    return ScripterDataType.GetCharTypeLength;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int MaxLength
        {
            get { return ScripterDataType.MaxLength; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool Nullable
        {
            get { return ScripterDataType.AllowNulls; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int NumericPrecision
        {
            get;
            private set;
        }

        /// <summary>
        /// 
        /// </summary>
        public int NumericScale
        {
            get { return ScripterDataType.Scale; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return Database; }
        }

        /// <summary>
        /// 
        /// </summary>
        public Rule Rule
        {
            get 
            {
                // Same lazy lookup as Default, but here the match is against BoundRule.Id. Once a
                // rule is cached it is never checked again.
                if (ScripterDataType.BoundRule != null && rule == null)
                {
                    foreach (Rule r in Database.Rules)
                    {
                        if (r.ScripterRule.Id == ScripterDataType.BoundRule.Id)
                        {
                            rule = r;
                            break;
                        }
                    }
                }
                return rule; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string RuleSchema
        {
            get
            {
                // Gives an empty string rather than null when no rule is bound or no matching rule
                // is found.
                if (Rule == null)
                    return string.Empty;
                return Rule.Schema;
            }
        }

        internal Sql2005Type ScripterDataType
        {
            get;
            private set;
        }

        internal Microsoft.SqlServer.Management.Smo.UserDefinedDataType SmoDT
        {
            get
            {
                if (smoDT == null)
                {
                    // The SMO type is indexed by name and then schema name. A null result is not
                    // cached, so the next access repeats the lookup.
                    smoDT = Database.SmoDatabase.UserDefinedDataTypes[ScripterDataType.Name, ScripterDataType.SchemaName];
                }
                return smoDT;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.UserDefinedDataType; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string SystemType
        {
            get { return ScripterDataType.NativeType; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool VariableLength
        {
            get { return SmoDT.VariableLength; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string Script()
        {
            return GetDdlScript(ScripterDataType);
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedDataTypeCollection : SqlObjectsBase<UserDefinedDataType>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aDatabase"></param>
        internal UserDefinedDataTypeCollection(Database aDatabase)
        {
            Parent = aDatabase;

            // Each scripter data type of the database is considered, in the order the scripter
            // enumerates them.
            foreach (Sql2005Type scripterType in aDatabase.Scripter.DataTypes)
            {
                // Assembly types are skipped.
                if (scripterType.IsAssemblyType)
                    continue;

                // Only Sql2008Type entries can be table types; UserDefinedTableTypeCollection
                // admits exactly those entries.
                if (scripterType is Sql2008Type && (scripterType as Sql2008Type).IsTableType)
                    continue;

                Add(new UserDefinedDataType(scripterType, aDatabase));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UserDefinedDataType ActiveUserDefinedDataType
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
