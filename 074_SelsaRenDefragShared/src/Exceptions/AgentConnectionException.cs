using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// The agent could not connect to a target server or database.
    /// </summary>
    [Serializable]
    public class AgentConnectionException : DefragAgentException
    {
        public AgentConnectionException()
        {
        }

        public AgentConnectionException(string message) : base(message)
        {
        }

        public AgentConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
