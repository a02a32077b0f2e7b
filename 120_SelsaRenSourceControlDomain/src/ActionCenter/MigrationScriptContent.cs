/*
 * JSON shape of one migration script as Newtonsoft.Json reads and writes it; with opt-in
 * serialization only members marked JsonProperty are written, so the private guid field travels
 * solely through UniqueId.
 */
using SelsaRen.Common.Scripting;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    [JsonObject(MemberSerialization.OptIn)]
    public class MigrationScriptContent
    {
        private Guid m_guid;

        public MigrationScriptContent()
        {
        }

        public MigrationScriptContent(string scriptText,
            string migScriptName,
            string migScriptSchema,
            string objectName,
            SqlObjClass type,
            Guid guid)
        {
            Script = scriptText;
            Name = migScriptName;
            Schema = migScriptSchema;
            ObjectName = objectName;
            // Joined with a dot: schema dbo and object Orders give dbo.Orders.
            FullyQualifiedName = migScriptSchema + "." + objectName;
            SqlObjType = type;
            m_guid = guid;
        }

        [JsonProperty]
        public bool Committed { get; set; }

        [JsonProperty]
        public byte DeploymentOrder { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public string FullyQualifiedName { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string ObjectName { get; set; }

        [JsonProperty]
        public string OldFullyQualifiedName { get; set; }

        [JsonProperty("OrderOfExecution")]
        public int Order { get; set; }

        [JsonProperty]
        public string Schema { get; set; }

        [JsonProperty]
        public string Script { get; set; }

        [JsonProperty]
        [JsonConverter(typeof (StringEnumConverter))]
        public SqlObjClass SqlObjType { get; set; }

        [JsonProperty]
        public string Time => string.Format("{0:s}", DateTime.Now);

        [JsonProperty]
        public Guid UniqueId
        {
            get
            {
                // An empty id is replaced by a new random one on first read and kept, so each
                // instance lacking an id gets its own.
                if (m_guid == Guid.Empty)
                {
                    m_guid = Guid.NewGuid();
                }
                return m_guid;
            }
            set { m_guid = value; }
        }
    }
}
