/*
 * Exposes one lazily created logger whose header is set once, at construction, to a fixed prefix
 * plus the executing assembly's version.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Logging.Logging;

namespace SelsaRen.Common.Formatting
{
	public class FormattingLogger : AddinLogger
	{
		private static readonly Lazy<FormattingLogger> s_instance = new Lazy<FormattingLogger>(() => new FormattingLogger());

		public static FormattingLogger Instance => s_instance.Value;

		private string m_header;

		private FormattingLogger()
		{
			m_header = $"FORMTR:: {Assembly.GetExecutingAssembly().GetName().Version}";
		}

		protected override string Header
		{
			get { return m_header; }
			// Assignments are ignored, so the header stays the one built in the constructor.
			set { }
		}
	}
}
