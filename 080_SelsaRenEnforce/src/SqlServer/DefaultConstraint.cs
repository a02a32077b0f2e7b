/*
 * Represents a column's default constraint by combining scripted metadata (id, body text, CREATE
 * script and extended properties) with SMO data (dates and the system-named flag). The SMO values
 * are read from the parent column's SmoColumn.DefaultConstraint on every access and are not cached
 * here.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class DefaultConstraint : DatabaseSubObject, IScriptable
    {
        private readonly Column parent;
        private readonly SqlDefaultConstraint scripterConstraint;
        private ExtendedPropertyCollection extendedProperties;

        internal DefaultConstraint(SqlDefaultConstraint dc, Column aParent) : base(aParent.Database, dc)
        {
            scripterConstraint = dc;
            parent = aParent;
        }

        public System.DateTime CreateDate
        {
            get { return SmoDefaultConstraint.CreateDate; }
        }

        public System.DateTime DateLastModified
        {
            get { return SmoDefaultConstraint.DateLastModified; }
        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                {
                    // The collection is built on first access and then reused; "CONSTRAINT" is
                    // passed as the property's level type.
                    extendedProperties = new ExtendedPropertyCollection(scripterConstraint, this, "CONSTRAINT");
                }
                return extendedProperties;
            }
        }

        public int ID
        {
            get { return scripterConstraint.Id; }
        }

        public bool IsSystemNamed
        {
            get { return SmoDefaultConstraint.IsSystemNamed; }
        }

        protected override RuledObjectBase ParentSqlObject => parent;

        internal Microsoft.SqlServer.Management.Smo.DefaultConstraint SmoDefaultConstraint
        {
            // This is re-read from the parent column on every access, so CreateDate,
            // DateLastModified and IsSystemNamed each go through the column's SMO object.
            get { return parent.SmoColumn.DefaultConstraint; }
        }

        /// <summary>
        /// Returns the SqlObjectType of the object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.DefaultConstraint; }
        }

        public string Text
        {
            get { return scripterConstraint.Body; }
        }

        /// <summary>
        /// ScriptCreate fills the text through the out parameter, which is returned unchanged.
        /// </summary>
        public string Script()
        {
            string s;
            scripterConstraint.ScriptCreate(out s);
            return s;
        }
    }
}
