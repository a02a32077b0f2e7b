/*
 * Wraps an XML schema collection of a database. The id, creation date and definition text come
 * from the scripter object held in scripterSC. The last-modified date comes from an SMO object
 * that is looked up by name and schema on first use and then cached. Extended properties are built
 * lazily once, and Script asks the scripter for CREATE DDL. The companion collection wraps every
 * XML schema collection the scripter reports for the database.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using System;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class XmlSchemaCollection : SchemaSqlObject, IScriptable
    {
        /// <summary>
        /// Set once in the constructor and used by every scripter-backed property below.
        /// </summary>
        private readonly Sql2005XmlSchemaCollection scripterSC;

        ExtendedPropertyCollection extendedProperties;
        /// <summary>
        /// Null until the first read of SmoXmlSchemaCollection fills it.
        /// </summary>
        Microsoft.SqlServer.Management.Smo.XmlSchemaCollection smoSC;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sc"></param>
        /// <param name="db"></param>
        internal XmlSchemaCollection(Sql2005XmlSchemaCollection sc, Database db) : base(db, sc)
        {
            scripterSC = sc;
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime CreateDate
        {
            get { return scripterSC.CreateDate; }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime DateLastModified
        {
            // The first read triggers the SMO lookup; later reads reuse the cached object.
            get { return SmoXmlSchemaCollection.DateLastModified; }
        }

        /// <summary>
        /// 
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get 
            {
                // Built on first access from the scripter object, with this wrapper as owner.
                if (extendedProperties == null)
                    extendedProperties = new ExtendedPropertyCollection(scripterSC, this);

                return extendedProperties; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ID
        {
            get { return scripterSC.Id; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return Database; }
        }

        private Microsoft.SqlServer.Management.Smo.XmlSchemaCollection SmoXmlSchemaCollection
        {
            get
            {
                if (smoSC == null)
                {
                    // Indexed by Name and Schema. A null result is not stored, so the lookup is
                    // retried on the next read.
                    smoSC = Database.SmoDatabase.XmlSchemaCollections[Name, Schema];
                }

                return smoSC;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.XmlSchemaCollection; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Text
        {
            // The definition text is read from the scripter, not from SMO.
            get { return scripterSC.Definition; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string Script()
        {
            string ddl;            
            // The inherited scripterSqlObject fills ddl through the out parameter, and the value
            // is returned unchanged.
            scripterSqlObject.ScriptCreate(out ddl);
            return ddl;
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public sealed class XmlSchemaCollectionCollection : SqlObjectsBase<XmlSchemaCollection>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        internal XmlSchemaCollectionCollection(Database db)
        {
            Parent = db;

            // No entries are filtered out here, unlike UserDefinedFunctionCollection, which skips
            // system objects.
            foreach (Sql2005XmlSchemaCollection c in db.Scripter.XmlSchemaCollections)
            {
                Add(new XmlSchemaCollection(c, db));
            }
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
