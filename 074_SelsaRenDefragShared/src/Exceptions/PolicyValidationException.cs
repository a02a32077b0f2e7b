using System;

namespace SelsaRen.Defrag.Shared.Exceptions
{
    /// <summary>
    /// A policy is missing, disabled or has no targets, so it is not run.
    /// </summary>
    [Serializable]
    public class PolicyValidationException : AgentPolicyException
    {
        public PolicyValidationException()
        {
        }

        public PolicyValidationException(string message) : base(message)
        {
        }

        public PolicyValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
