using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting
{
	/// <summary>
	/// Contains the necessary methods of logging sequence of formatting.
	/// </summary>
	internal class FormattingLogger
	{
		private bool isEnabled;
		private IProgressInfo progressInfo;

		/// <summary>
		/// Sets IsEnabled value
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				isEnabled = value;
			}
		}

		public IProgressInfo ProgressInfo
		{
			set
			{
				progressInfo = value;
			}
		}

		/// <summary>
		/// Trace message in debug and retail mode.
		/// </summary>
		/// <param name="message">Text message</param>
		/// <param name="objects">Parameters</param>
		internal void TraceAlways(string message, params object[] objects)
		{
			// The message is formatted even when progressInfo is null, so a bad format string
			// throws here.
			string text = string.Format(CultureInfo.InvariantCulture, message, objects);
			if (progressInfo != null)
			{
				// Locking on progressInfo serializes SetText calls from parallel formatting
				// threads.
				lock (progressInfo)
				{
					progressInfo.SetText(text);
				}
			}
		}

		/// <summary>
		/// Trace message in debug mode.
		/// </summary>
		/// <param name="message">Text message</param>
		/// <param name="objects">Parameters</param>
		[Conditional("TRACE")]
		internal void Trace(string message, params object[] objects)
		{
			string text = string.Format(CultureInfo.InvariantCulture, message, objects);
			if (progressInfo != null)
			{
				lock (progressInfo)
				{
					progressInfo.SetText(text);
				}
			}
		}

		/// <summary>
		/// Trace token info in debug mode.
		/// </summary>
		/// <param name="message">Text message</param>
		/// <param name="token">Token</param>
		[Conditional("TRACE")]
		internal void TraceToken(string message, Token token)
		{
		}

		/// <summary>
		/// Trace token text in debug mode.
		/// </summary>
		/// <param name="message">Text message</param>
		/// <param name="tokenText">Token text</param>
		[Conditional("TRACE")]
		internal void TraceTokenText(string message, string tokenText)
		{
			StringBuilder traceText = new StringBuilder();
			traceText.AppendFormat("{0}-------------- Start of {1} text ---------------{0}", Environment.NewLine, message);
			traceText.Append(tokenText);
			traceText.AppendFormat("{0}-------------- Stop of {1} text ----------------{0}", Environment.NewLine, message);
		}

		/// <summary>
		/// Trace the token text before and after indenting in debug mode.
		/// </summary>
		/// <param name="oldText">Text before</param>
		/// <param name="newText">Text after</param>
		[Conditional("TRACE")]
		internal void LogTokenIndentMessage(string oldText, string newText)
		{
			TraceTokenText("indent source", oldText);
			TraceTokenText("indent result", newText);
		}

		/// <summary>
		/// Trace method start in debug mode.
		/// </summary>
		/// <param name="methodName">Method name</param>
		/// <param name="token">Token</param>
		[Conditional("TRACE")]
		internal void TraceMethodStart(string methodName, Token token)
		{
		}

		/// <summary>Trace method finish in debug mode.</summary>
		/// <param name="methodName">Method name</param>
		/// <param name="token">Token</param>
		/// <param name="originalTokenText">Original token text</param>
		[Conditional("TRACE")]
		internal void TraceMethodFinish(string methodName, Token token, string originalTokenText)
		{
			// The result of this comparison is discarded. The line only dereferences the token,
			// which throws when token is null.
			token.TextWithGarbage.Equals(originalTokenText);
		}
	}
}
