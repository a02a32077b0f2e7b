namespace SelsaRen.Common.Db
{
    /// <summary>
    /// The name the core's message classes use for <see cref="BaseServerMessage"/>.
    /// </summary>
    public abstract class ServerMessageBase : BaseServerMessage
    {
        protected ServerMessageBase(string message, int messageId, int scriptLine)
            : base(message, messageId, scriptLine)
        {
        }
    }
}
