/*
 * Chooses the agent implementation from a configuration: local is checked first, then the SoapSp
 * variant, and anything else gets the plain SOAP agent.
 */
using SSRSLoader.Agents;
using SSRSLoader.Interfaces;

namespace SSRSLoader.Factories
{
    public static class AgentFactory
    {
        public static IAgent Construct(AgentConfiguration config)
        {
            if (config.IsLocal())
                return new LocalAgent(config);

            if (config.IsSoapSp())
                return new SoapSpAgent(config);

            return new SoapAgent(config);
        }
    }
}
