/*
 * Exception type for processor failures that adds format-string constructors on top of the usual
 * ApplicationException ones. Message formatting goes through a helper that never throws, so a bad
 * format string or arguments still produce an exception carrying a readable message instead of
 * failing while the exception is being built.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Globalization;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public class ComplyProcessorException : ApplicationException
    {
        private const string DEFAULT_EXCEPTION_STRING = "Complete failure of exception message formatting";

        public ComplyProcessorException() : base()
        {

        }

        public ComplyProcessorException(string message) : base(message)
        {

        }

        public ComplyProcessorException(string format, params object[] arguments)
            : this(StringFormatNoException(format, arguments))
        {   }

        public ComplyProcessorException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public ComplyProcessorException(Exception innerException, string format, params object[] arguments)
            : base(StringFormatNoException(format, arguments), innerException)
        {   }

        /// <summary>
        /// Needed for [Serializable] exceptions so the message and inner exception survive being
        /// deserialized.
        /// </summary>
        protected ComplyProcessorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        /// <summary>
        /// Formats with the invariant culture so messages do not change with the machine's locale.
        /// </summary>
        private static string StringFormatNoException(string format, params object[] arguments)
        {
            try
            {
                return string.Format(CultureInfo.InvariantCulture, format, arguments);
            }
            catch (Exception exception)
            {
                try
                {
                    // If the format string or arguments fail, the message becomes the raw format
                    // text followed by the formatting error's message, so the intended text is not
                    // lost.
                    var builder = new StringBuilder();
                    builder.Append("An exception occurred during formatting of exception message (");
                    builder.Append(format);
                    builder.Append("): ");
                    builder.Append(exception.Message);

                    return builder.ToString();
                }
                catch
                {
                    // Last fallback when even building the error text fails, so a constructor
                    // never throws from here.
                    return DEFAULT_EXCEPTION_STRING;
                }
            }
        }
    }
}
