using System;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// List of agent self test arguments
    /// </summary>
    internal class SelfTestEventArgs : EventArgs
    {
        /// <summary>
        /// Agent configuration error
        /// </summary>
        public AgentConfigurationError AgentConfigurationError { get; private set; }

        /// <summary>
        /// Create instance of self test event args
        /// </summary>
        /// <param name="agentConfigurationError">Agent configuration error</param>
        public SelfTestEventArgs(AgentConfigurationError agentConfigurationError)
        {
            //set agent configuration error
            this.AgentConfigurationError = agentConfigurationError;
        }
    }
}
