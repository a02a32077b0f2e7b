/*
 * Event-argument and exception types for the source control UI. FilterEventArgs carries a
 * pass/fail flag that starts as true, so a handler must clear it to reject an item.
 * OperationMessageException pairs an operation error with a MessageType that tells the UI how to
 * present it. PermissionEventArgs carries a single permission string.
 */
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Core.Enum;
using System;

namespace SelsaRen.Common.SourceControl.UI.Core
{
    public class FilterEventArgs : EventArgs
    {
        public FilterEventArgs()
        {
            // Starts as accepted, so an event with no handler that changes it lets the item pass.
            Result = true;
        }

        public bool Result { get; set; }
    }

    public class OperationMessageException : OperationException
    {
        public MessageType MessageType { get; }

        /// <summary>
        /// Reuses the wrapped exception's message as its own and always classes it as an Error.
        /// </summary>
        public OperationMessageException(Exception innerException)
            : base(innerException.Message, innerException)
        {
            MessageType = MessageType.Error;
        }

        /// <summary>
        /// A formatted message with no inner exception is classed as a Warning, unlike the other
        /// overloads that default to Error.
        /// </summary>
        public OperationMessageException(string format, params object[] args)
            : base(format, args)
        {
            MessageType = MessageType.Warning;
        }

        public OperationMessageException(string message, MessageType messageType) : base(message)
        {
            MessageType = messageType;
        }

        public OperationMessageException(string format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
            MessageType = MessageType.Error;
        }
    }

    public class PermissionEventArgs
    {
        public PermissionEventArgs()
        {
        }

        public string Permission { get; set; }
    }
}
