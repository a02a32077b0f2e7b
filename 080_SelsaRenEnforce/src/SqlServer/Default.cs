/*
 * Wraps a scripted default, taking its id and creation date from script metadata and its text
 * properties from an SMO Default. That SMO object is looked up lazily by name and schema and then
 * cached. Bound columns and bound user-defined data types are found by scanning the database and
 * comparing each one's Default with this instance.
 */
using Scripter = SelsaRen.Common.Scripting.Sql2005Default;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /*
     * status:
     *  + Smo
     */
    /// <summary>
    /// Represents an SQL Server 2005 Default.
    /// </summary>
    public sealed class Default : DefaultRuleBase
    {
        private SelsaRen.Common.Scripting.Sql2005Default scripterDefault;

        private Microsoft.SqlServer.Management.Smo.Default smoDefault;

        internal Default(Scripter obj, Database db) : base(db, obj)
        {
            ScripterDefault = obj;
        }

        public System.DateTime CreateDate
        {
            get { return ScripterDefault.CreateDate; }
        }

        public int ID
        {
            get { return scripterSqlObject.Id; }
        }

        protected override RuledObjectBase ParentSqlObject => Parent;

        internal Scripter ScripterDefault 
        { 
            get
            {
                return scripterDefault;
            }
            private set { scripterDefault = value; }
        }

        internal Microsoft.SqlServer.Management.Smo.Default SmoDefault
        {
            get
            {
                if (smoDefault == null)
                {
                    // The SMO object is resolved on first use from the SMO database's Defaults
                    // indexer, by name and schema, and cached in smoDefault. The base class's
                    // TextBody, TextHeader and TextMode reach it through SmoRuleBase.
                    smoDefault = Parent.SmoDatabase.Defaults[ScripterDefault.Name, ScripterDefault.SchemaName];
                }
                return smoDefault;
            }
        }

        internal override Microsoft.SqlServer.Management.Smo.DefaultRuleBase SmoRuleBase => SmoDefault;

        /// <summary>
        /// Returns the SqlObjectType of the object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Default; }
        }

        /// <summary>
        /// Visits every column of every table in the database, so the cost grows with the total
        /// column count. When nothing is bound, it returns an empty array.
        /// </summary>
        public override Column[] EnumBoundColumns()
        {
            var columns = new System.Collections.Generic.List<Column>();
            foreach (Table table in Database.Tables)
            {
                foreach (Column col in table.Columns)
                {
                    if(col.Default == this)
                    {
                        columns.Add(col);
                    }
                }
            }
            return columns.ToArray();
        }

        /// <summary>
        /// The same scan, run over the parent's user-defined data types; types whose Default is
        /// this instance are collected.
        /// </summary>
        public override UserDefinedDataType[] EnumBoundDataTypes()
        {
            var types = new System.Collections.Generic.List<UserDefinedDataType>();
            foreach (UserDefinedDataType type in Parent.UserDefinedDataTypes)
            {
                if(type.Default == this)
                {
                    types.Add(type);
                }
            }
            return types.ToArray();
        }
    }
}
