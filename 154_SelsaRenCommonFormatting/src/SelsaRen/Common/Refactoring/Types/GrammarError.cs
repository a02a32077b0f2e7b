using System.Text;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Grammar error representation
    /// </summary>
    /// <remarks>Describes grammar error reason</remarks>
    public class GrammarError
    {
        private SelsaRen.Common.GrammarParser.Location startLocation;
        private bool isSelectedError;

        private readonly string errorStatement;
        private readonly List<ParserError> parserErrors;

        /// <summary>
        /// The list is stored by reference, so later changes the caller makes to it show in
        /// ParserErrors and Message.
        /// </summary>
        internal GrammarError(string errorStatement, SelsaRen.Common.GrammarParser.Location startLocation, List<ParserError> parserErrors)
        {
            this.errorStatement = errorStatement;
            this.startLocation = startLocation;
            this.parserErrors = parserErrors;
            this.isSelectedError = false;
        }

        /// <summary>
        /// Error start location in the sql query
        /// </summary>
        /// <remarks>Can be used by the UI to highlight the error</remarks>
        internal SelsaRen.Common.GrammarParser.Location StartLocation
        {
            get { return startLocation; }
            set { startLocation = value; }
        }

        /// <summary>
        /// Indicates whether error is selected
        /// </summary>
        internal bool IsSelectedError
        {
            get { return isSelectedError; }
            set { isSelectedError = value; }
        }

        /// <summary>
        /// Erroneous portion of the sql query
        /// </summary>
        public string ErrorStatement
        {
            get { return errorStatement; }
        }

        /// <summary>
        /// List of grammar parser errors
        /// </summary>
        public IList<ParserError> ParserErrors
        {
            get { return parserErrors; }
        }

        /// <summary>
        /// Grammar error message
        /// </summary>
        public string Message
        {
            get
            {
                // With parser errors, the message lists each one in quotes, separated by commas,
                // e.g. "a", "b". With none, it falls back to the start location.
                if (this.parserErrors.Count > 0)
                {
                    StringBuilder parserErrorsString = new StringBuilder();
                    foreach (ParserError parserError in this.parserErrors)
                    {
                        if (parserErrorsString.Length > 0)
                        {
                            parserErrorsString.Append(", ");
                        }

                        // Each error is written through its ToString.
                        parserErrorsString.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\"", parserError);
                    }

                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, SelsaRen.Common.Formatting.Properties.Resource.ERRORGRAMMARMESSAGEERRORS, parserErrorsString);
                }

                // The start location is written through its own ToString.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, SelsaRen.Common.Formatting.Properties.Resource.ERRORGRAMMARMESSAGE, this.startLocation);
            }
        }
    }
}
