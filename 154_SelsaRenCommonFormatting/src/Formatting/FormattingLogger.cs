/*
 * Routes formatted trace messages to an optional progress object. Trace and the token and method
 * helpers carry Conditional("TRACE"), so calls to them are dropped from callers compiled without
 * TRACE, while TraceAlways reports in every build. Messages are formatted with the invariant
 * culture and handed to SetText while holding a lock on the progress object itself.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting
{
    internal class FormattingLogger
    {
        public bool IsEnabled { get; set; }

        private IProgressInfo progressInfo;
        /// <summary>
        /// Write-only; while it is null, Trace and TraceAlways still format the message but report
        /// nothing.
        /// </summary>
        public IProgressInfo ProgressInfo
        {
            set
            {
                progressInfo = value;
            }
        }

        [Conditional("TRACE")]
        internal void Trace(string message, params Object[] objects)
        {
            // string.Format throws FormatException if the message names a placeholder index beyond
            // the supplied objects.
            var msg = string.Format(CultureInfo.InvariantCulture, message, objects);

            if (progressInfo != null)
            {
                // Locking the progress object keeps concurrent callers from interleaving SetText
                // calls, and any other code locking the same instance shares this exclusion.
                lock (progressInfo)
                {
                    progressInfo.SetText(msg);
                }
            }
        }

        /// <summary>
        /// Same behaviour as Trace, but without the Conditional attribute, so these calls stay in
        /// builds without TRACE.
        /// </summary>
        internal void TraceAlways(string message, params Object[] objects)
        {
            var msg = string.Format(CultureInfo.InvariantCulture, message, objects);

            if (progressInfo != null)
            {
                lock (progressInfo)
                {
                    progressInfo.SetText(msg);
                }
            }
        }

        [Conditional("TRACE")]
        internal void TraceMethodFinish(string methodName, Token token, string originalTokenText)
        {
            token.TextWithGarbage.Equals(originalTokenText);
        }

        [Conditional("TRACE")]
        internal void TraceMethodStart(string methodName, Token token)
        {
        }

        [Conditional("TRACE")]
        internal void TraceToken(string message, Token token)
        {
        }

        [Conditional("TRACE")]
        internal void TraceTokenText(string message, string tokenText)
        {
            var traceText = new StringBuilder();
            traceText
                .AppendFormat("{0}-------------- Start of {1} text ---------------{0}", Environment.NewLine, message)
                .Append(tokenText)
                .AppendFormat("{0}-------------- Stop of {1} text ----------------{0}", Environment.NewLine, message);
        }
    }
}
