/*
 * Defines one base exception on ApplicationException and four subclasses for separate startup
 * failures. Callers tell these cases apart by the exception type, not by message text.
 */
using System;

namespace SelsaRen.Defrag.UI.Exceptions
{
    class ApplicationInitializationException : ApplicationException
    {
        /// <summary>
        /// Passes String.Empty rather than null, so Message reads as empty instead of falling back
        /// to the framework's default text.
        /// </summary>
        public ApplicationInitializationException() : base(String.Empty)
        { }
        public ApplicationInitializationException(string message) : base(message)
        { }
    }

    class OutdatedRepositoryException : ApplicationInitializationException
    {
        public OutdatedRepositoryException() : base()
        { }
    }

    class OutdatedAgentException : ApplicationInitializationException
    {
        public OutdatedAgentException() : base()
        { }
    }

    class AgentInvalid : ApplicationInitializationException
    {
        public AgentInvalid() : base()
        { }
    }

    class AgentNotInstalledException : ApplicationInitializationException
    {
        public AgentNotInstalledException(string message): base()
        { }
    }
}
