using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// A failure of an agent operation; the agent returns it to the console as a fault whose code names this type.
    /// </summary>
    [Serializable]
    public class DefragAgentException : Exception
    {
        public DefragAgentException()
        {
        }

        public DefragAgentException(string message) : base(message)
        {
        }

        public DefragAgentException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
