/*
 * Wraps each synonym of a database in an object that answers questions from two sources. One is
 * the scripter's synonym record, loaded when the collection is built; the other is a matching SMO
 * synonym, looked up by name and schema on first use and then cached. SynonymCollection walks
 * db.Scripter.Synonyms once in its constructor and wraps every entry, so the collection reflects
 * the scripter list at that moment. Identity, creation date and the create script come from the
 * scripter record, while base-object details, modification date and schema ownership go through
 * SMO.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;
using SqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class SynonymCollection : SqlObjectsBase<Synonym>
    {
        internal SynonymCollection (Database db)
        {
            Parent = db;
            foreach (Sql2005Synonym synonym in db.Scripter.Synonyms)
            {
                Add(new Synonym(synonym, db));
            }
        }
        public Database Parent { get; private set; }

    }


    public sealed class Synonym :
    	SchemaSqlObject,
    	IScriptable
    {
    	internal Synonym(Sql2005Synonym s, Database db)
            : base(db, s)
        {
    		scripterSynonym = s;
        }

        public string BaseDatabase 
        {
            get
            {
                return SmoSynonym.BaseDatabase;
            }
        }


        public string BaseObject 
        {
            get
            {
                return SmoSynonym.BaseObject;
            }
        }


        public string BaseSchema 
        {
            get
            {
                return SmoSynonym.BaseSchema;
            }
        }


        public string BaseServer 
        {
            get
            {
                return SmoSynonym.BaseServer;
            }
        }


        public SynonymBaseType BaseType 
        {
            get
            {
                // Numeric cast from SMO's base-type value to SynonymBaseType, so the two enums
                // must share underlying values.
                return (SynonymBaseType)SmoSynonym.BaseType;
            }
        }


        public DateTime CreateDate 
        {
            get
            {
                return scripterSynonym.CreateDate;
            }
        }


        public DateTime DateLastModified 
        {
            get
            {
                return SmoSynonym.DateLastModified;
            }
        }


        public ExtendedPropertyCollection ExtendedProperties 
        {
            get
            {
                // Built on the first read and reused afterwards, so later reads return the same
                // collection.
                if (extendedProperties == null)
                {
                    extendedProperties = new ExtendedPropertyCollection(scripterSynonym, Parent);
                }
                return extendedProperties;
            }
        }
        ExtendedPropertyCollection extendedProperties;




        public int ID 
        {
            get
            {
                return scripterSynonym.Id;
            }
        }
        public bool IsSchemaOwned 
        {
            get
            {
                // On servers older than 2005 this reports false without touching SmoSynonym, so no
                // SMO lookup happens there.
                if (Parent.Parent.IsSql2005OrGreater == false)
                {
                    return false;
                }
                return SmoSynonym.IsSchemaOwned;
            }
        }

        internal Microsoft.SqlServer.Management.Smo.Synonym SmoSynonym
        {
            get
            {
                if (smoSynonym == null)
                {
                    // Indexer lookup by this object's name and the scripter's schema name; the
                    // result is kept in smoSynonym so every SMO-backed property above reuses one
                    // lookup.
                    smoSynonym = Database.SmoDatabase.Synonyms[Name, scripterSynonym.SchemaName];
                }
                return smoSynonym;
            }
        }
        Microsoft.SqlServer.Management.Smo.Synonym smoSynonym;


        public override SqlObjectTypeScope SqlObjectType 
        {
            get
            {
                return SqlObjectTypeScope.Synonym;
            }
        }
        public string Script()
        {
    		string s;
    		// ScriptCreate fills the out parameter with the creation script, which is returned as
    		// is.
    		scripterSynonym.ScriptCreate(out s);
    		return s;
        }
    	private readonly Sql2005Synonym scripterSynonym;
    }
}
