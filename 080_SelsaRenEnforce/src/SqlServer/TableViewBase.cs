/*
 * Shared base for tables and views that keeps the scripter object and hands out child collections,
 * each built on first access and then reused. Columns, indexes and extended properties are created
 * here directly. Statistics and triggers come from abstract factory methods, so each subclass
 * picks the constructor that matches its own type. Subclasses also supply their SMO object through
 * SmoTableViewBase.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;
using SqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Enforce.SqlServer
{
    public abstract class TableViewBase : SchemaSqlObject, IScriptable
    {
        /// <summary>
        /// The scripter object must implement ISql2005SchemaScopedObject, or the cast throws
        /// InvalidCastException before the base constructor runs.
        /// </summary>
        internal TableViewBase(Common.Scripting.SqlObject aTableOrView, Database db)
			: base(db, (ISql2005SchemaScopedObject) aTableOrView)
        {
        }
        public ColumnCollection Columns
        {
            get
            {
                if (columns == null)
                {
                    columns = new ColumnCollection(this, true);
                }
                return columns;
            }
        }
        ColumnCollection columns;



        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                {
                    extendedProperties = new ExtendedPropertyCollection((SqlObject) scripterSqlObject, this);
                }
                return extendedProperties;
            }
        }
        ExtendedPropertyCollection extendedProperties;



        public FullTextIndex FullTextIndex
        {
            get
            {
                // Only a Sql2005Table with a FulltextIndex yields an object. For views, or tables
                // without one, the result stays null, and because null is not cached the check
                // repeats on every read.
                if (fullTextIndex == null)
                {
                    Sql2005Table t = scripterSqlObject as Sql2005Table;
                    if (t != null && t.FulltextIndex != null)
                    {
                        fullTextIndex = new FullTextIndex((Sql2005FulltextIndex) t.FulltextIndex, (Table) this);
                    }
                }
                return fullTextIndex;
            }
        }
        FullTextIndex fullTextIndex;


        public IndexCollection Indexes
        {
            get
            {
                if (indexes == null)
                {
                    indexes = new IndexCollection(this);
                }
                return indexes;
            }
        }
        IndexCollection indexes;



        public bool IsSystemObject 
        {
            get
            {
                return scripterSqlObject.IsSystemObject;
            }
        }



        public StatisticCollection Statistics
        {
            get
            {
                if (statistics == null)
                {
                    // Deferred to the subclass so Table and View can each build their own
                    // StatisticCollection.
                    statistics = CreateStatistics();
                }
                return statistics;
            }
        }
        StatisticCollection statistics;

        public TriggerCollection Triggers
        {
            get
            {
                if (triggers == null)
                {
                    // Same deferral as Statistics; the subclass chooses which TriggerCollection
                    // constructor runs.
                    triggers = CreateTriggers();
                }
                return triggers;
            }
        }
        TriggerCollection triggers;

        public string Script()
        {
    		string s;
    		// ScriptCreate writes the create script into the out parameter, which is returned
    		// unchanged.
    		scripterSqlObject.ScriptCreate(out s);
    		return s;
        }

        internal abstract Microsoft.SqlServer.Management.Smo.TableViewBase SmoTableViewBase { get; }

        internal abstract StatisticCollection CreateStatistics();
        internal abstract TriggerCollection CreateTriggers();
    }
}
