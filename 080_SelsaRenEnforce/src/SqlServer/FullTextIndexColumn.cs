using System;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using SMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Index column
    /// </summary>
    public sealed class FullTextIndexColumn : DatabaseSubObject, IScriptable
    {
        /// <summary>
        /// Scripter index column
        /// </summary>
        private readonly Sql2005FulltextIndexColumn scripterColumn;

        /// <summary>
        /// Smo full text index column
        /// </summary>
        private SMO.FullTextIndexColumn smoColumn;
        /// <summary>
        /// Creates a new instance of the FulltextIndexColumn
        /// </summary>
        /// <param name="sc">Column</param>
        /// <param name="ind">Parent index</param>
        internal FullTextIndexColumn(Sql2005FulltextIndexColumn sc, FullTextIndex ind) : base(ind.Database, sc.Name)
        {
            // TypeColumnName comes from the scripter, while Language and the script come from SMO.
            scripterColumn = sc;
            Parent = ind;
        }

        /// <summary>
        /// Language code
        /// </summary>
        public string Language
        {
            get { return SmoColumn.Language; }
        }

        /// <summary>
        /// Parent full text index
        /// </summary>
        public FullTextIndex Parent { get; }

        /// <summary>
        /// Parent
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Smo index column
        /// </summary>
        private SMO.FullTextIndexColumn SmoColumn
        {
            get
            {
                if (smoColumn == null)
                {
                    // Indexed by the column name; this depends on the parent's SMO index, which is
                    // cached separately.
                    smoColumn = Parent.SmoIndex.IndexedColumns[Name];
                }

                return smoColumn;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.FullTextIndexColumn; }
        }

        /// <summary>
        /// Type column name
        /// </summary>
        public string TypeColumnName
        {
            get { return scripterColumn.TypeColumnName; }
        }

        #region IScriptable Members

        /// <summary>
        /// Script docment
        /// </summary>
        /// <returns>Script</returns>
        public string Script()
        {
            // Unlike the other scriptable objects, this column is scripted through SMO, so it
            // needs a live SMO connection.
            return GetSqlScript(SmoColumn);
        }

        #endregion IScriptable
    }

}
