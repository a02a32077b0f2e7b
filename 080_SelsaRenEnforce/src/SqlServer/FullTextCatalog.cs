using System;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using SMO = Microsoft.SqlServer.Management.Smo;
using CatalogPopulationStatus = Microsoft.SqlServer.Management.Smo.CatalogPopulationStatus;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Full text catalog
    /// </summary>
    public sealed class FullTextCatalog : DatabaseSubObject, IScriptable
    {
        /// <summary>
        /// Scripter full text catalog
        /// </summary>
        private readonly Sql2005FulltextCatalog scripterFTC;

        /// <summary>
        /// Smo full text catalog
        /// </summary>
        private SMO.FullTextCatalog smoFullTextCatalog;
        /// <summary>
        /// Creates a new instance of the FulltextCatalog
        /// </summary>
        /// <param name="obj">Scripter full text catalog</param>
        /// <param name="db">Parent database</param>
        internal FullTextCatalog(Sql2005FulltextCatalog obj, Database db) : base(db, obj)
        {
            // Scripter data supplies file group, ID, owner, accent sensitivity and default flag;
            // every other property queries SMO.
            scripterFTC = obj;
        }

        /// <summary>
        /// Size of the error log
        /// </summary>
        public int ErrorLogSize
        {
            // ErrorLogSize, index size, item count, key count and population values are live SMO
            // figures and can cost a server round trip on first access.
            get { return SmoFullTextCatalog.ErrorLogSize; }
        }

        /// <summary>
        /// File group name
        /// </summary>
        public string FileGroup
        {
            get { return scripterFTC.FileGroupName; }
        }

        /// <summary>
        /// Size of the full text index
        /// </summary>
        public int FullTextIndexSize
        {
            get { return SmoFullTextCatalog.FullTextIndexSize; }
        }

        /// <summary>
        /// Flag if this catalog has any full text tables
        /// </summary>
        public bool HasFullTextIndexedTables
        {
            get { return SmoFullTextCatalog.HasFullTextIndexedTables; }
        }

        /// <summary>
        /// Property ID
        /// </summary>
        public int ID
        {
            get { return scripterFTC.Id; }
        }

        /// <summary>
        /// Flag if accent sensitive
        /// </summary>
        public bool IsAccentSensitive
        {
            get { return scripterFTC.IsAccentSensitivityOn; }
        }

        /// <summary>
        /// Flag if is default
        /// </summary>
        public bool IsDefault
        {
            // Comes from scripter metadata, so it shows the state when that metadata was read.
            get { return scripterFTC.IsDefault; }
        }

        /// <summary>
        /// Item count
        /// </summary>
        public int ItemCount
        {
            get { return SmoFullTextCatalog.ItemCount; }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public String Owner
        {
            get { return scripterFTC.Owner; }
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
        /// Population completion age
        /// </summary>
        public TimeSpan PopulationCompletionAge
        {
            get { return SmoFullTextCatalog.PopulationCompletionAge; }
        }

        /// <summary>
        /// Population complettion date
        /// </summary>
        public DateTime PopulationCompletionDate
        {
            get { return SmoFullTextCatalog.PopulationCompletionDate; }
        }

        /// <summary>
        /// Population status
        /// </summary>
        public CatalogPopulationStatus PopulationStatus
        {
            get { return SmoFullTextCatalog.PopulationStatus; }
        }

        /// <summary>
        /// Root path
        /// </summary>
        public string RootPath
        {
            get { return SmoFullTextCatalog.RootPath; }
        }

        /// <summary>
        /// Smo full text catalog
        /// </summary>
        internal SMO.FullTextCatalog SmoFullTextCatalog
        {
            get
            {
                if (smoFullTextCatalog == null)
                {
                    // Looked up by name and cached; a missing catalog gives null, so every
                    // SMO-backed property would then throw.
                    smoFullTextCatalog = Database.SmoDatabase.FullTextCatalogs[scripterFTC.Name];
                }

                return smoFullTextCatalog;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.FullTextCatalog; }
        }

        /// <summary>
        /// Number of unique keys
        /// </summary>
        public int UniqueKeyCount
        {
            get { return SmoFullTextCatalog.UniqueKeyCount; }
        }

        #region IScriptable Members

        /// <summary>
        /// Script definition
        /// </summary>
        /// <returns>Script</returns>
        public string Script()
        {
            // Scripting goes through the scripter object only.
            scripterFTC.ScriptCreate(out string script);
            return script;
        }

        #endregion IScriptable
    }

}
