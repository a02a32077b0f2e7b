using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to check if communication works.
    /// </summary>
    [Serializable]
    public class CommEchoMessage : CommMessageBase
    {
        /// <summary>
        /// The receiver can compare the text it gets back with the text it sent.
        /// </summary>
        public CommEchoMessage(string echo)
        {
            Text = echo;
        }

        public CommEchoMessage()
        {
        }

        public string Text { get; set; }
    }
}
