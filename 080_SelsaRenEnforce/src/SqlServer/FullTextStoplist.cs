using System.Data;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using SMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Full text stoplist
    /// </summary>
    public sealed class FullTextStoplist : DatabaseSubObject, IScriptable
    {
        /// <summary>
        /// Scripter full text stoplist
        /// </summary>
        internal Sql2008FullTextStopList ScripterFullTextStoplist { get; }

        /// <summary>
        /// Smo full text stoplist
        /// </summary>
        private SMO.FullTextStopList smoFullTextStopList;

        /// <summary>
        /// Creates a new instance of the FullTextStoplist
        /// </summary>
        /// <param name="obj">Scripter full text stoplist</param>
        /// <param name="db">Parent database</param>
        internal FullTextStoplist(Sql2008FullTextStopList obj, Database db) : base(db, obj)
        {
            ScripterFullTextStoplist = obj;
        }

        /// <summary>
        /// Property ID
        /// </summary>
        public int ID
        {
            get { return ScripterFullTextStoplist.Id; }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public string Owner
        {
            get { return ScripterFullTextStoplist.Owner; }
        }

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
        /// Smo full text stoplist
        /// </summary>
        internal SMO.FullTextStopList SmoFullTextStopList
        {
            get
            {
                if (smoFullTextStopList == null)
                {
                    // Looked up by name in the SMO database; a non-null result is cached for later
                    // calls.
                    smoFullTextStopList = Database.SmoDatabase.FullTextStopLists[ScripterFullTextStoplist.Name];
                }

                return smoFullTextStopList;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.FullTextStoplist; }
        }

        #region IScriptable Members

        /// <summary>
        /// Script definition
        /// </summary>
        /// <returns>Script</returns>
        public string Script()
        {
            // The definition comes from the scripter; stop words need SMO.
            ScripterFullTextStoplist.ScriptCreate(out string script);
            return script;
        }

        /// <summary>
        /// Enum stop words
        /// </summary>
        /// <returns>Enumerated stop words</returns>
        public StopWord[] EnumStopWords()
        {
            // Each call queries SMO again; results are not cached.
            DataTable stopWordsTable = SmoFullTextStopList.EnumStopWords();

            int i = 0;
            // The array is sized to the row count, so an empty table gives an empty array, never
            // null.
            StopWord[] stopWords = new StopWord[stopWordsTable.Rows.Count];

            foreach (DataRow wordRow in stopWordsTable.Rows)
            {
                // Reads the "stopword" and "language" columns as strings; a DBNull value becomes
                // an empty string.
                stopWords[i++] = new StopWord(wordRow["stopword"].ToString(), wordRow["language"].ToString());
            }

            // The table is disposed only if no exception occurs first.
            stopWordsTable.Dispose();

            return stopWords;
        }

        #endregion IScriptable
    }
}
