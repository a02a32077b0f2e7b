using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// A server, database, table, index, policy or target that the agent was asked about is not in the repository or on the server.
    /// </summary>
    [Serializable]
    public class ItemNotFoundException : DefragAgentException
    {
        public ItemNotFoundException()
        {
        }

        public ItemNotFoundException(string message) : base(message)
        {
        }

        public ItemNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
