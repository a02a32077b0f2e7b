/*
 * Prepares exceptions for display. It flattens an inner-exception chain into indented text, and it
 * maps framework exceptions to application ones by type.
 */
using System;
using System.Data.Entity.Core;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;

using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI.Extensions
{
    static class ExceptionExtensions
    {
        /// <summary>
        /// Example: an outer exception "A" with inner "B" gives "A", then a tab and "B", one extra
        /// tab per nesting level, and every line ends with a newline, the last included.
        /// </summary>
        public static string GetErrorMessage(this Exception exception)
        {
            StringBuilder message = new StringBuilder();

            int indents = 0;
            while (exception != null)
            {
                message.AppendLine(new string('\t', indents) + exception.Message);

                exception = exception.InnerException;
                indents++;
            }

            return message.ToString();
        }

        public static Exception WrapFrameworkException(this Exception e)
        {
            // Checked first because FaultException derives from CommunicationException; faults
            // from the agent are returned unchanged.
            if (e is FaultException)
            {
                //This is exception thrown from the agent
                return e;
            }

            if (e is CommunicationException || e is SocketException)
            {
                // Occurs if there is problem with agent connection – most often WCF exception check innerException if available

                if (e.InnerException != null)
                {
                    // The inner exception's full ToString text, stack trace included, is appended
                    // after a blank line.
                    return new AgentCommunicationException(Resources.CommunicationWithAgentFailedMessage + Environment.NewLine + Environment.NewLine + e.InnerException.ToString().Trim());
                }
                else
                {
                    return new AgentCommunicationException(Resources.CommunicationWithAgentFailedMessage);
                }
            }

            if (e is EntityException)
            {
                // Occurs if there is problem with Repository databse

                return RepositoryException.Wrap(e);
            }

            // Any other exception is returned as it is.
            return e;
        }
    }
}
