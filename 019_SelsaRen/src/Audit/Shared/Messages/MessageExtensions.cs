namespace SelsaRen.Audit.Shared.Messages
{
    using System;

    /// <summary>
    /// Extension class for the SelsaRen.Audit.Shared.Messages.CommMessageBase class
    /// </summary>
    public static class MessageExtensions
    {
        /// <summary>
        /// Makes CommMessageBase reply
        /// </summary>
        /// <typeparam name="T">Type of the CommMessage</typeparam>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static ReplyMessage<T> AsReply<T>(this T message) where T : CommMessageBase
        {
            // Wraps the message with its concrete type kept in the type argument.
            return new ReplyMessage<T>(message);
        }
    }
}
