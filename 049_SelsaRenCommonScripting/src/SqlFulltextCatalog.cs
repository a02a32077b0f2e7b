/*
 * Models a full-text catalog and scripts it through sp_fulltext_catalog with the Create and Drop
 * actions. Each call is preceded by a summary and an existence check against sysfulltextcatalogs.
 */
using System.IO;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public class SqlFulltextCatalog : SqlObject
    {
        private string fulltextCatalogPath = string.Empty;

        internal SqlFulltextCatalog()
            : base()
        {
            objectClass = SqlObjClass.FulltextCatalog;

            InitOrder();
        }

        [XmlSerializableAttribute]
        public string FulltextCatalogPath
        {
            get
            {
                return fulltextCatalogPath;
            }
            set
            {
                fulltextCatalogPath = value;
            }
        }

        /// <summary>
        /// Always reports FulltextCatalog, whatever the objectClass field holds.
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.FulltextCatalog; }
        }

        public override string ObjectClassName
        {
            get
            {
                return "Fulltext Catalog";
            }
        }

        /// <summary>
        /// Creation is skipped for Azure V11 targets, returning true; dropping has no such check.
        /// The result of base.ScriptCreate is returned.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            if (IsScriptForAzureV11)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            ScriptCheckBeforeCreate(script);

            // Name goes through SqlQuoted, and TextWriter.Write fills the {0} placeholder.
            script.Write("exec sp_fulltext_catalog  @ftcat = {0}, @action = 'Create'", Formater.SqlQuoted(Name));
            // The @path argument is appended only when FulltextCatalogPath is non-empty.
            if (FulltextCatalogPath != null && FulltextCatalogPath.Length > 0)
                script.Write(", @path = {0}", Formater.SqlQuoted(FulltextCatalogPath));
            script.Write(Formater.Delimiter);
            script.Flush();

            return base.ScriptCreate(script);
        }

        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sysfulltextcatalogs WHERE [name] = N{0})", Formater.SqlQuoted(Name));
            }
        }

        /// <summary>
        /// Stops and returns false, writing nothing of its own, when base.ScriptDrop reports
        /// failure.
        /// </summary>
        public override bool ScriptDrop(StreamWriter script)
        {
            if (!base.ScriptDrop(script))
                return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);

            script.Write("exec sp_fulltext_catalog  @ftcat = {0}, @action = 'Drop'", Formater.SqlQuoted(Name));
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }
    }
}
