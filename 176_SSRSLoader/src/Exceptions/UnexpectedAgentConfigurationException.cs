/*
 * Carries the AgentConfiguration that could not be handled. It leaves Message alone, so the text
 * is whatever was passed in, or the default message.
 */
using System;

namespace SSRSLoader.Exceptions
{
[Serializable]
public class UnexpectedAgentConfigurationException : SSRSLoaderException
{
/// <summary>
/// The configuration is stored unchanged, and null is accepted.
/// </summary>
public UnexpectedAgentConfigurationException(AgentConfiguration agentConfiguration)
{
AgentConfiguration = agentConfiguration;
}

public UnexpectedAgentConfigurationException(string msg, AgentConfiguration agentConfiguration) : base(msg)
{
AgentConfiguration = agentConfiguration;
}

public UnexpectedAgentConfigurationException(string msg, AgentConfiguration agentConfiguration, Exception inner) : base(msg, inner)
{
AgentConfiguration = agentConfiguration;
}

public AgentConfiguration AgentConfiguration { get; private set; }
}
}
