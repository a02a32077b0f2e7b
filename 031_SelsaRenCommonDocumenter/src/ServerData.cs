using System;

namespace SelsaRen.Common.Documenter
{
    /// <summary>
    /// Server details for selected database
    /// </summary>
    [Serializable]
    public class ServerData
    {
        public string Database { get; set; }
        public string Server { get; set; }
        /// <summary>
        /// Kept as a string, so serializing holds no live connection.
        /// </summary>
        public string SqlConnection { get; set; }
    }
}
