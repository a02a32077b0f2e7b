/*
 * Wraps one application role read from the scripter metadata and answers most properties directly
 * from that Sql2005Role. Only DateLastModified reads from SMO. The SMO role is looked up by Name
 * in the database's SMO ApplicationRoles collection on first use and kept for later reads.
 * Extended properties are built on first request and reused. Script returns the create script
 * produced by the scripter role.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using System;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents application role
    /// </summary>
    public sealed class ApplicationRole : DatabaseSubObject, IScriptable
    {
        private readonly Sql2005Role scripterRole;
        private ExtendedPropertyCollection extendedProperties = null;
        private Microsoft.SqlServer.Management.Smo.ApplicationRole smoRole;

        internal ApplicationRole(Sql2005Role r, Database db)
            : base(db, r)
        {
            scripterRole = r;
        }

        /// <summary>
        /// Create date
        /// </summary>
        public DateTime CreateDate
        {
            get { return this.scripterRole.CreateDate; }
        }

        /// <summary>
        /// Date last modified
        /// </summary>
        public DateTime DateLastModified
        {
            get { return this.SmoRole.DateLastModified; }
        }

        /// <summary>
        /// Default schema
        /// </summary>
        public string DefaultSchema
        {
            get { return this.scripterRole.DefaultSchemaName; }
        }

        /// <summary>
        /// Extended properties
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // Built only once, so later reads get the same collection instance.
                if (null == this.extendedProperties)
                    this.extendedProperties = new ExtendedPropertyCollection(this.scripterRole, this);

                return this.extendedProperties;
            }
        }

        /// <summary>
        /// Application role ID
        /// </summary>
        public int ID
        {
            get { return this.scripterRole.Id; }
        }

        /// <summary>
        /// Parent object
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            // An application role belongs directly to its database, so the database is reported as
            // its parent.
            get { return this.Database; }
        }

        /// <summary>
        /// Smo application role
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.ApplicationRole SmoRole
        {
            get
            {
                // The lookup by Name runs only while no SMO role is held.
                if (null == this.smoRole)
                    this.smoRole = this.Database.SmoDatabase.ApplicationRoles[Name];

                return this.smoRole;
            }
        }

        /// <summary>
        /// Type of SQL object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.ApplicationRole; }
        }

        /// <summary>
        /// Script out the object
        /// </summary>
        /// <returns></returns>
        public string Script()
        {
            string sm;
            // ScriptCreate hands the script back through its out parameter, and its return value
            // is ignored here.
            this.scripterRole.ScriptCreate(out sm);
            return sm;
        }
    }
}
