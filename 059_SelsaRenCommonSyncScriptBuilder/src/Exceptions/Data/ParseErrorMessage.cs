/*
 * Turns a ScriptDom ParseError into an IParseError whose message is the parser's text prefixed by
 * its line and column. The line and column labels come from the localized resources.
 */
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Properties;

namespace SelsaRen.Common.SyncScriptBuilder.Exceptions.Data
{
    /// <summary>
    /// Error message presentation.
    /// </summary>
    public class ParseErrorMessage : IParseError
    {
        /// <summary>
        /// Message.
        /// </summary>
        public string Message { get; private set; }

        public ParseErrorMessage(ParseError error)
        {
            Message = BuildMessage(error);
        }

        internal static string BuildMessage(ParseError error)
        {
            StringBuilder message = new StringBuilder();
            message.AppendFormat(
                "[{2}: {0}, {3}: {1}] ",
                error.Line,
                error.Column,
                Resources.ParseException_Line_Number,
                Resources.ParseException_Column_Number);
            message.Append(error.Message);

            return message.ToString();
        }
    }
}
