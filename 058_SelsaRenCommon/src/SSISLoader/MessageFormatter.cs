/*
 * Turns comparison-engine exceptions and plain messages into log text. The virtual Format writes
 * an optional timestamp and thread prefix, then severity, type, source and message separated by
 * pipes, then each inner exception message and each non-null stack trace along the chain.
 * DefaultFileFormatter appends a line break so each entry ends its own line.
 */
using System;
using System.Text;
using System.Threading;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Default file formatter
    /// </summary>
    public class DefaultFileFormatter : MessageFormatter
    {
        #region Methods

        public override string Format(SsisPackageComparisonEngineException e) 
            => $"{base.Format(e)}{Environment.NewLine}";
        #endregion
    }

    /// <summary>
    /// Message formatter
    /// </summary>
    public abstract class MessageFormatter
    {
        #region Properties

        /// <summary>
        /// Starts false as a bool property; only the instance Format reads it.
        /// </summary>
        public bool ShowTimeStamp { get; set; }
        #endregion

        #region Methods

        public virtual string Format(SsisPackageComparisonEngineException exception)
        {
            var sb = new StringBuilder();
            if (this.ShowTimeStamp)
            {
                var t = DateTime.Now;
                // Local time, zero-padded: 9:05:07 and 2 ms prints as 09:05:07.002, followed by
                // the managed thread id.
                sb.AppendFormat("[{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}] [{7}]|",
                    t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Millisecond, Thread.CurrentThread.ManagedThreadId);
            }

            sb.Append(exception.ExceptionSeverity.ToString());
            sb.Append(" | ");
            sb.Append(exception.ExceptionType.ToString());
            sb.Append(" | ");
            sb.Append(exception.ExceptionSource);
            sb.Append(" | ");
            sb.Append(exception.Message);
            sb.Append(" | ");

            // Appends the messages of all nested inner exceptions, innermost last, each on a new
            // line.
            Exception inner = exception.InnerException;
            while (inner != null)
            {
                sb.Append(Environment.NewLine);
                sb.Append(inner.Message);
                inner = inner.InnerException;
            }

            Exception current = exception;
            // The loop starts with the outer exception, so its stack trace comes first; an
            // exception that was never thrown has a null trace and is skipped.
            do
            {
                if (current.StackTrace != null)
                {
                    sb.AppendFormat("{0}=== stack trace ==={1}", Environment.NewLine, Environment.NewLine);
                    sb.Append(current.StackTrace);
                }

                current = current.InnerException;
            } while (current != null);

            return sb.ToString();
        }

        /// <summary>
        /// Static and independent of ShowTimeStamp: it always stamps the text with local time and
        /// the thread id and wraps the message in brackets.
        /// </summary>
        public static string Format(string msg)
        {
            var sb = new StringBuilder(16);
            var t = DateTime.Now;
            sb.AppendFormat("[{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}] [{7}] [{8}]",
                t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Millisecond, Thread.CurrentThread.ManagedThreadId, msg);
            return sb.ToString();
        }
        #endregion
    }
}
