using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using System;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Database check
    /// </summary>
    public sealed class Check : DatabaseSubObject, IScriptable
    {
        /// <summary>
        /// Built on the first read of ExtendedProperties and reused afterwards.
        /// </summary>
        private ExtendedPropertyCollection extendedProperties = null;
        /// <summary>
        /// Loaded from the parent table's SMO checks on first use, so properties read only from the
        /// scripter never touch SMO.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Check smoCheck = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cc"></param>
        /// <param name="t"></param>
        internal Check(SqlCheckConstraint cc, Table t)
            : base(t.Database, cc)
        {
            // The scripter check supplies body, NOCHECK, disabled and replication flags without
            // any SMO load.
            this.ScripterCheck = cc;
            this.Parent = t;
        }

        /// <summary>
        /// Get check creation date
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                // Reading this forces the SMO check to load through the parent table.
                return this.SmoCheck.CreateDate;
            }
        }

        /// <summary>
        /// Get check last modification date
        /// </summary>
        public DateTime DateLastModified
        {
            get
            {
                return this.SmoCheck.DateLastModified;
            }
        }

        /// <summary>
        /// Get collection of extended properties
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // Created once; later reads return the same collection, so anything it caches is
                // shared.
                if (null == this.extendedProperties)
                    this.extendedProperties = new ExtendedPropertyCollection(this.ScripterCheck, this, "CONSTRAINT");

                return this.extendedProperties;
            }
        }

        /// <summary>
        /// Are the constraints checked
        /// </summary>
        public bool IsChecked
        {
            get
            {
                // Inverts WITH NOCHECK: a constraint created WITH NOCHECK reports false here.
                return !this.ScripterCheck.WithNoCheck;
            }
        }

        /// <summary>
        /// Checks if the object is enabled
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                // Inverts the scripter's disabled flag, so a disabled check reports false.
                return !this.ScripterCheck.IsDisabled;
            }
        }

        /// <summary>
        /// Is the check system named
        /// </summary>
        public bool IsSystemNamed
        {
            get
            {
                return this.SmoCheck.IsSystemNamed;
            }
        }

        /// <summary>
        /// Is for replication enabled
        /// </summary>
        public bool NotForReplication
        {
            get
            {
                return this.ScripterCheck.NotForReplication;
            }
        }

        /// <summary>
        /// Parent table
        /// </summary>
        public Table Parent { get; }

        /// <summary>
        /// Parent object
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                return this.Parent;
            }
        }

        /// <summary>
        /// Internal scripter check
        /// </summary>
        internal SqlCheckConstraint ScripterCheck { get; }

        /// <summary>
        /// Internal SMO check
        /// </summary>
        internal Microsoft.SqlServer.Management.Smo.Check SmoCheck
        {
            get
            {
                // Looked up by this object's Name in the parent table's SMO checks; a failed
                // lookup stays null and is retried on the next read.
                if (null == this.smoCheck)
                    this.smoCheck = this.Parent.SmoTable.Checks[this.Name];

                return this.smoCheck;
            }
        }

        /// <summary>
        /// Gets object's type fast
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Check; }
        }

        /// <summary>
        /// Gets text for a check
        /// </summary>
        public string Text
        {
            get
            {
                return this.ScripterCheck.Body;
            }
        }

        /// <summary>
        /// Generates a script of the check
        /// </summary>
        /// <returns>Create script</returns>
        public string Script()
        {
            string sm;
            // ScriptCreate fills the script through an out parameter; its text is returned
            // unchanged.
            this.ScripterCheck.ScriptCreate(out sm);

            return sm;
        }
    }
}
