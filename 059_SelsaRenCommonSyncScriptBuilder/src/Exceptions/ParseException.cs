using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Exceptions.Data;

namespace SelsaRen.Common.SyncScriptBuilder.Exceptions
{
    /// <summary>
    /// Represents parse exception
    /// </summary>
    public class ParseException : SyncScriptBuilderException
    {
        /// <summary>
        /// Contains parse errors 
        /// </summary>
        public IList<IParseError> Errors { get; private set; }

        #region " Constructors "

        /// <summary>
        /// Constructor which creates instance of <see cref="ParseException"/> class with information about parse result
        /// </summary>
        /// <param name="errors">Collection of <see cref="ParseError"/> that occured during parsing</param>
        internal ParseException(IList<ParseError> errors)
            : base(BuildMessage(errors))
        {
            // Each ScriptDom error is wrapped so callers see only IParseError; the list is copied,
            // so later changes to the parser's list do not show here.
            Errors = errors.Select(error => (IParseError)new ParseErrorMessage(error)).ToList();
        }

        /// <summary>
        /// Constructor which creates instance of <see cref="ParseException"/> class with message
        /// </summary>
        /// <param name="message">Exception message</param>
        internal ParseException(String message)
            : base(message)
        {
            // A plain message still yields one entry in Errors, so callers can always read Errors
            // without a null check.
            Errors = new ErrorMessage[]
            {
                new ErrorMessage(message)
            };
        }

        #endregion

        #region " Utility "

        /// <summary>
        /// Builds message for the exception
        /// </summary>
        /// <param name="errors">Collection of <see cref="ParseError"/> that occured during parsing</param>
        /// <returns>Message</returns>
        private static string BuildMessage(IList<ParseError> errors)
        {
            StringBuilder message = new StringBuilder();
            foreach (var e in errors)
            {
                // Messages are joined with no separator; each already ends with the error text, so
                // two errors run together as "[Line: 1, Column: 5] a[Line: 3, Column: 2] b".
                message.Append(ParseErrorMessage.BuildMessage(e));
            }

            // An empty error list gives an empty exception message.
            return message.ToString();
        }

        #endregion
    }
}
