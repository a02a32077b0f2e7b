/*
 * Defines agent errors; the server variant returns its own stored text as Message, with trailing
 * dots stripped by the one-argument constructor or a newline appended by the wrapping one.
 */
using System;

namespace SelsaRen.Manage.Shared.Classes
{
    public class AgentException : Exception
    {
        public AgentException(string mesage) : base(mesage)
        {
        }

        public AgentException(string message, Exception ex) : base(message, ex)
        {
        }
    }

    /// <summary>
    /// Represents Agent server occurred errors
    /// </summary>
    public class AgentServerException : AgentException
    {
        public string message;
        public override string Message
        {
            get
            {
               return message;
            }
        }

        public AgentServerException(string mesage) : base(mesage)
        {
            message = RemoveLastDot(mesage);
        }

        public AgentServerException(string mesage, Exception ex) : base(mesage, ex)
        {
            // A null message leaves the field null, so Message then returns null.
            if (mesage != null) message = mesage + Environment.NewLine;
        }
        /// <summary>
        /// TrimEnd strips every trailing dot, so "Failed..." becomes "Failed".
        /// </summary>
        public static string RemoveLastDot(string message)
        {
            return message.TrimEnd('.');
        }
    }
}
