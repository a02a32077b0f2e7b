/*
 * Wraps a plain message string as an IParseError with no position information.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Exceptions.Data
{
    public class ErrorMessage : IParseError
    {
        public string Message { get; private set; }

        public ErrorMessage(string message)
        {
            Message = message;
        }
    }
}
