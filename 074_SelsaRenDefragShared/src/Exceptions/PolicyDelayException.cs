using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// A policy run is put off (for example while a database it works on holds locks).
    /// </summary>
    [Serializable]
    public class PolicyDelayException : AgentPolicyException
    {
        public PolicyDelayException()
        {
        }

        public PolicyDelayException(string message) : base(message)
        {
        }

        public PolicyDelayException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
