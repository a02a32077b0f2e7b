using System;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Dispatches COMPLy messages to targeted <see cref="Actor"/>.
    /// </summary>
    internal interface IMessageDispatcher
    {
        /// <summary>
        /// Dispatches message to targeted actor with <see cref="MessagePriority.Normal"/>.
        /// </summary>
        /// <param name="message">Message to be dispatched</param>
        void DispatchMessage(Message message);

        /// <summary>
        /// Dispatches message to targeted actor with specified, <paramref name="priority"/>.
        /// </summary>
        /// <param name="message">Message to be dispatched</param>
        /// <param name="priority">Priority of message</param>
        void DispatchMessage(Message message, MessagePriority priority);

        /// <summary>
        /// Broadcasts message to all actors registered in <see cref="MessageRouter"/> with <see cref="MessagePriority.Normal"/>.
        /// </summary>
        /// <param name="message">Message to be broadcasted</param>
        void BroadcastMessage(Message message);

        /// <summary>
        /// Broadcasts message to all actors registered in <see cref="MessageRouter"/> with specified <paramref name="priority"/>.
        /// </summary>
        /// <param name="message">Message to be broadcasted</param>
        /// <param name="priority">Priority of message</param>
        void BroadcastMessage(Message message, MessagePriority priority);

        /// <summary>
        /// Handles an error that occured during processing of <paramref name="message" />.
        /// </summary>
        /// <param name="message">Message that was dispatched.</param>
        /// <param name="exception">Thrown exception.</param>
        void HandleMessageProcessingException(Message message, Exception exception);
    }
}
