using System;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlUI.UI.Controls;
using Newtonsoft.Json;

namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// Record of one migration script, written to JSON under the property names set by its
    /// attributes.
    /// </summary>
    public class MigrationScriptContent
    {
        private Guid m_guid;

        /// <summary>
        /// Initialize empty MigrationScriptContent structure
        /// </summary>
        public MigrationScriptContent()
        {
        }

        /// <summary>
        /// Initialize MigrationScriptContent structure with data
        /// </summary>
        /// <param name="scriptText">Migration scripts text</param>
        /// <param name="migrationScript">MigrationScript instance</param>
        public MigrationScriptContent(string scriptText, MigrationScripts migrationScript)
        {
            Script = scriptText;
            Name = migrationScript.MigrationScriptName;
            // Schema and object name join with a dot, e.g. "dbo.Orders"; a null part leaves an
            // empty side.
            FullyQualifiedName = string.Format("{0}.{1}", migrationScript.Schema, migrationScript.ObjectName);
            SqlObjType = migrationScript.Type;
            // Keeping the source script's GUID preserves identity; an empty GUID is replaced
            // lazily on first read.
            m_guid = migrationScript.Guid;
        }

        /// <summary>
        /// Migration script text
        /// </summary>
        [JsonProperty("Script")]
        public string Script { get; set; }

        /// <summary>
        /// Migration script name
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Commited state
        /// </summary>
        [JsonProperty("Commited")]
        public bool Commited { get; set; }

        /// <summary>
        /// Unique GUID for the migration script
        /// </summary>
        [JsonProperty("UniqueId")]
        public Guid UniqueId
        {
            get
            {
                // The first read of an empty GUID creates and stores a new one, so later reads and
                // serialisations stay stable.
                if (m_guid != new Guid())
                {
                    return m_guid;
                }

                var newGuid = Guid.NewGuid();
                m_guid = newGuid;
                return newGuid;
            }
            // The private setter lets Newtonsoft.Json restore a saved id on load, since the
            // property carries JsonProperty.
            private set { m_guid = value; }
        }

        /// <summary>
        /// Time on which serialization occurred
        /// </summary>
        [JsonProperty("Time")]
        public string Time => $"{DateTime.Now:s}";

        /// <summary>
        /// Order of execution in UI
        /// </summary>
        [JsonProperty("OrderOfExecution")]
        public int Order { get; set; }

        /// <summary>
        /// Order of script execution
        /// </summary>
        [JsonProperty("DeploymentOrder")]
        public byte DeploymentOrder { get; set; }

        /// <summary>
        /// Description of the script
        /// </summary>
        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Current FullyQualifiedName
        /// </summary>
        [JsonProperty("FullyQualifiedName")]
        public string FullyQualifiedName { get; set; }

        /// <summary>
        /// Old FullyQualifiedName (Before Rename)
        /// </summary>
        [JsonProperty("OldFullyQualifiedName")]
        public string OldFullyQualifiedName { get; set; }

        /// <summary>
        /// SQL object type
        /// </summary>
        [JsonProperty("SqlObjType")]
        public SqlObjClass SqlObjType { get; set; }
    }
}
