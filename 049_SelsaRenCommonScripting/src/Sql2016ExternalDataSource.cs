using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The class representing the SQL Server 2016 external data source
    /// </summary>
    public class Sql2016ExternalDataSource : SqlObject, ISql2016Object
    {
        #region fields
        private string location;
        private string typeName;
        private string resourceManagerLocation;
        private string databaseName;
        private string shardMapName;
        private string credentialName;
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        internal Sql2016ExternalDataSource()
        {
            this.InitOrder();
        }

        #region object Overrides

        /// <summary>
        /// Gets the external data source class name
        /// </summary>
        public override string ObjectClassName
        {
            get { return "External Data Source"; }
        }

        /// <summary>
        /// Gets the external data source class
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.ExternalDataSource; }
        }
        #endregion

        /// <summary>
        /// Gets the qualified name of the external data source - always in square brackets
        /// </summary>
        public override string QualifiedName
        {
            // Built from the bare name only, so no schema prefix appears in CREATE or DROP.
            get { return Formater.SquareQuoted(base.Name); }
        }

        #region public properties

        /// <summary>
        /// Gets or sets the source location
        /// </summary>
        [XmlSerializable]
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// Gets or sets the source type name
        /// </summary>
        [XmlSerializable]
        public string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }

        /// <summary>
        /// Gets or sets the RESOURCE_MANAGER_LOCATION
        /// </summary>
        [XmlSerializable]
        public string ResourceManagerLocation
        {
            get { return this.resourceManagerLocation; }
            set { this.resourceManagerLocation = value; }
        }

        /// <summary>
        /// Gets or sets the DATABASE_NAME
        /// </summary>
        [XmlSerializable]
        public string DatabaseName
        {
            get { return this.databaseName; }
            set { this.databaseName = value; }
        }

        /// <summary>
        /// Gets or sets the SHARD_MAP_NAME
        /// </summary>
        [XmlSerializable]
        public string ShardMapName
        {
            get { return this.shardMapName; }
            set { this.shardMapName = value; }
        }

        /// <summary>
        /// Gets or sets the CREDENTIAL
        /// </summary>
        [XmlSerializable]
        public string CredentialName
        {
            get { return this.credentialName; }
            set { this.credentialName = value; }
        }
        #endregion

        #region methods

        #region scripting

        /// <summary>
        /// Generates the create script
        /// </summary>
        /// <param name="script">
        /// StreamWrite stream where to write
        /// </param>
        /// <remarks>
        /// Inherited from <see cref="SelsaRen.Common.Shared.IScriptableObject"/>.
        /// </remarks>
        public override bool ScriptCreate(StreamWriter script)
        {
            // Below SQLVersion130, and unless the target is Azure12 compatible, nothing is written
            // and true is returned.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016
                        && (!Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility)))
            {
                return true;
            }

            // message
            script.Write(Formater.ProcessSummary(
                                ScriptActionType.Create, this));

            // script create
            this.ScriptCheckBeforeCreate(script);

            // primary script statement
            StringBuilder text = new StringBuilder();
            text.AppendFormat("CREATE EXTERNAL DATA SOURCE {0}{1}WITH ({2}", this.QualifiedName, Formater.Cr, Formater.Cr);
            // TYPE is written bare as a keyword. It is always present, so each optional entry
            // below starts with a comma.
            text.AppendFormat(CultureInfo.InvariantCulture, "{0}TYPE = {1}", Formater.Tab, this.TypeName);

            // Null or empty values are omitted. Single quotes are doubled inside the literal, for
            // example O'Neil becomes 'O''Neil'.
            if (!string.IsNullOrEmpty(this.Location))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}LOCATION = '{2}'",
                                    Formater.Cr, Formater.Tab, this.Location.Replace("'", "''"));

            if (!string.IsNullOrEmpty(this.DatabaseName))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}DATABASE_NAME = '{2}'",
                                    Formater.Cr, Formater.Tab, this.DatabaseName.Replace("'", "''"));

            if (!string.IsNullOrEmpty(this.ResourceManagerLocation))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}RESOURCE_MANAGER_LOCATION = '{2}'",
                                    Formater.Cr, Formater.Tab, this.ResourceManagerLocation.Replace("'", "''"));

            // CREDENTIAL is an identifier in square brackets rather than a literal, so closing
            // brackets are doubled instead of quotes. For example, a]b becomes [a]]b].
            if (!string.IsNullOrEmpty(this.CredentialName))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}CREDENTIAL = [{2}]",
                                    Formater.Cr, Formater.Tab, this.CredentialName.Replace("]", "]]"));

            if (!string.IsNullOrEmpty(this.ShardMapName))
                text.AppendFormat(CultureInfo.InvariantCulture, ",{0}{1}SHARD_MAP_NAME = '{2}'", Formater.Cr, Formater.Tab, this.ShardMapName.Replace("'", "''"));

            // Closes the WITH list opened at the start, then the batch delimiter follows.
            text.AppendFormat("{0}){1}", Formater.Cr, Formater.Delimiter);

            script.Write(text.ToString());
            script.Flush();
            return base.ScriptCreate(script);
        }


        /// <summary>
        /// Gets the statement that checks do object exists
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                // Matches on the bare Name as an N-prefixed literal.
                return string.Format(CultureInfo.InvariantCulture,
                                     "EXISTS(SELECT * FROM sys.external_data_sources WHERE [name] = N{0})",
                                     Formater.SqlQuoted(this.Name));
            }
        }


        /// <summary>
        /// Generate the drop statement
        /// </summary>
        /// <param name="script">StreamWrite stream where to write</param>
        /// <remarks>
        /// Inherited from <see cref="SelsaRen.Common.Shared.IScriptableObject"/>.
        /// </remarks>
        public override bool ScriptDrop(StreamWriter script)
        {
            // Same version gate as ScriptCreate.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016
                        && (!Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility)))
            {
                return true;
            }

            // script this only  if it isn't scripted before
            if (!base.ScriptDrop(script))
                return false;

            // check do we are script system objects
            if (this.IsSystemObject)
                return true;

            // message
            script.Write(Formater.ProcessSummary(
                                ScriptActionType.Drop, this));

            // script drop
            this.ScriptCheckBeforeDrop(script);

            // script primary script statement
            script.Write("DROP EXTERNAL DATA SOURCE " + QualifiedName + ";");

            // script delimiter and new line
            script.Write(Formater.Delimiter);
            script.Flush();
            // True after a drop is written. False comes only from base.ScriptDrop.
            return true;
        }
        #endregion scripting

        #endregion methods
    }
}
