using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// A policy run could not go on (for example the resource checks failed).
    /// </summary>
    [Serializable]
    public class AgentPolicyException : DefragAgentException
    {
        public AgentPolicyException()
        {
        }

        public AgentPolicyException(string message) : base(message)
        {
        }

        public AgentPolicyException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
