namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// One WITH XMLNAMESPACES entry of a selective XML index.
    /// </summary>
    public class Sql2017XmlIndexNamespace : SqlSubObject
    {
        private bool isDefaultUri;

        private string uri;

        private string prefix;

        private int parentId;

        private int parentOwnerId;

        /// <summary>
        /// Is default URI
        /// </summary>
        [XmlSerializable]
        public bool IsDefaultUri
        {
            get { return isDefaultUri; }
            set { isDefaultUri = value; }
        }

        /// <summary>
        /// URI
        /// </summary>
        [XmlSerializable]
        public string Uri
        {
            get { return uri; }
            set { uri = value; }
        }

        /// <summary>
        /// Prefix
        /// </summary>
        [XmlSerializable]
        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        public int ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        public int ParentOwnerId
        {
            get { return parentOwnerId; }
            set { parentOwnerId = value; }
        }

        /// <summary>
        /// Class name
        /// </summary>
        public override string ObjectClassName
        {
            get { return "XmlIndexNamespace"; }
        }
        /// <summary>
        /// Writes CREATE script to the output stream
        /// </summary>
        /// <param name="script">object to store the script</param>
        /// <returns>Whether the operation ended successfully</returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // Writes "'uri' AS prefix", or "DEFAULT 'uri'" for the default URI. Quotes in the URI are doubled and a null URI becomes ''.
            // The prefix is written unchanged.
            if (this.IsDefaultUri)
                script.Write("DEFAULT '{0}'", (this.Uri ?? string.Empty).Replace("'", "''"));
            else
                script.Write("'{0}' AS {1}", (this.Uri ?? string.Empty).Replace("'", "''"), this.Prefix);
            return true;
        }
    }
}
