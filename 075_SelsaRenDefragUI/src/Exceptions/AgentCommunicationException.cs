/*
 * Subclass of the WCF CommunicationException that WrapFrameworkException builds when an agent
 * connection or a socket call fails.
 */
using System.ServiceModel;

namespace SelsaRen.Defrag.UI.Exceptions
{
    class AgentCommunicationException : CommunicationException
    {
        public AgentCommunicationException(string message) : base(message)
        { }
    }
}
