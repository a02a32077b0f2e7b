using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// Refreshing the servers, databases, tables or indexes kept in the repository failed.
    /// </summary>
    [Serializable]
    public class AgentRefreshItemsException : DefragAgentException
    {
        public AgentRefreshItemsException()
        {
        }

        public AgentRefreshItemsException(string message) : base(message)
        {
        }

        public AgentRefreshItemsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
