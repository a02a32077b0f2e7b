using System.Threading.Tasks;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Alerting.Models.Base
{
    /// <summary>
    /// Base class for all view models that perform communication with the service
    /// </summary>
    public class BaseCommunicationViewModel
    {
        /// <summary>
        /// Sends the given communication message to the service
        /// synchronously, with a timeout (default is 30 seconds)
        /// </summary>
        /// <typeparam name="TMessage">The type of the message to be sent, based on <see cref="CommMessageBase"/></typeparam>
        /// <param name="message">The message to be sent</param>
        /// <param name="timeoutMiliseconds">Number of miliseconds to wait for a reply message</param>
        /// <returns>The reply message</returns>
        public ReplyMessage<TMessage> SendMessage<TMessage>(TMessage message, int timeoutMiliseconds = 30 * 1000)
            where TMessage : CommMessageBase
        {
            // Blocks the calling thread until a reply arrives or the timeout passes, 30000 ms by
            // default.
            var reply = MainProgram.CommunicationManager.SendMessage(message, timeoutMiliseconds);
            // A failed reply is logged but still returned; nothing is thrown.
            if (!reply.Success)
            {
                LogHelper.Log(reply.Error);
            }
            return reply;
        }

        /// <summary>
        /// Sends the given communication message to the service
        /// synchronously, on a background thread, with a timeout (default is 30 seconds)
        /// </summary>
        /// <typeparam name="TMessage">The type of the message to be sent, based on <see cref="CommMessageBase"/></typeparam>
        /// <param name="message">The message to be sent</param>
        /// <param name="timeoutMiliseconds">Number of miliseconds to wait for a reply message</param>
        /// <returns>The reply message</returns>
        public async Task<ReplyMessage<TMessage>> SendMessageEx<TMessage>(TMessage message, int timeoutMiliseconds = 30 * 1000)
            where TMessage : CommMessageBase
        {
            // The blocking send runs on a thread-pool task, so the caller's thread stays free
            // while waiting up to the timeout.
            var reply = await Task.Factory.StartNew(() => MainProgram.CommunicationManager.SendMessage(message, timeoutMiliseconds));
            // On resuming after the await, a failed reply is logged here and still returned, so
            // callers must check Success themselves.
            if (!reply.Success)
            {
                LogHelper.Log(reply.Error);
            }
            return reply;
        }
    }
}
