using System.Text;
using System.IO;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The class representing the SQL Server 2016 database scoped credential
    /// </summary>
    public class Sql2016DatabaseScopedCredential : SqlObject, ISql2016Object
    {
        #region fields
        private string credentialIdentity;
        #endregion
        #region object Overrides
        /// <summary>
        /// Gets the database scoped credential object class name
        /// </summary>
        public override string ObjectClassName
        {
            get
            {
                return "Sql2016DatabaseScopedCredential";
            }
        }

        /// <summary>
        /// Gets the database scoped credential object class
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.DatabaseScopedCredential; }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the credential identity
        /// </summary>
        [XmlSerializable]
        public string CredentialIdentity
        {
            get { return this.credentialIdentity; }
            set { this.credentialIdentity = value; }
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
        /// Inherited from <see cref="SqlObject"/>.
        /// </remarks>
        public override bool ScriptCreate(StreamWriter script)
        {
            // Below SQLVersion130, and unless the target is Azure12 compatible, nothing is
            // written. The method still returns true, so the object counts as handled rather than
            // failed.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2016
                        && (!Scripting.IsAzure12Compatible(Formater.Options.ScriptCompatibility)))
            {
                return true;
            }

            // message
            script.Write(Formater.ProcessSummary(
                                ScriptActionType.Create, this));

            // script drop
            this.ScriptCheckBeforeCreate(script);

            // Script Create
            StringBuilder text = new StringBuilder();
            // The identity goes through SqlQuoted as a string literal, while the credential name
            // uses QualifiedName.
            text.AppendFormat("CREATE DATABASE SCOPED CREDENTIAL {0} WITH IDENTITY = {1}",
                        this.QualifiedName, 
                        Formater.SqlQuoted(this.CredentialIdentity));

            text.AppendFormat("{0}", Formater.Delimiter);

            script.Write(text.ToString());
            // Flushes the CREATE text to the underlying stream before base.ScriptCreate adds its
            // own output.
            script.Flush();

            // base should be executed last
            return base.ScriptCreate(script);
        }

        /// <summary>
        /// Gets the statement that checks do object exists
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                // Matches on the bare Name as an N-prefixed literal, because the name column holds
                // the unbracketed name.
                return string.Format(CultureInfo.InvariantCulture,
                       "EXISTS(SELECT * FROM [sys].[database_scoped_credentials] WHERE [name] = N{0})", Formater.SqlQuoted(this.Name));
            }
        }

        /// <summary>
        /// Generate the drop statement
        /// </summary>
        /// <param name="script">StreamWrite stream where to write</param>
        /// <remarks>
        /// Inherited from <see cref="SqlObject"/>.
        /// Special handling for system databases is incorporated.
        /// </remarks>
        public override bool ScriptDrop(StreamWriter script)
        {
            // Same version gate as ScriptCreate, so a create and drop pair is skipped together for
            // older targets.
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
            script.Write("DROP DATABASE SCOPED CREDENTIAL " + QualifiedName + ";");

            // script delimiter and new line
            script.Write(Formater.Delimiter);
            script.Flush();
            // True after a drop is written. False is returned only when base.ScriptDrop refuses.
            return true;
        }
        #endregion scripting

        #endregion methods
    }
}
