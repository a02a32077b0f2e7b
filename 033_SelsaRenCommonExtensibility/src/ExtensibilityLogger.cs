/*
 * Provides one lazily created add-in logger whose header is fixed to "EXTENS:: " plus the
 * executing assembly's version; the Header setter ignores any assigned value.
 */
using SelsaRen.Common.Logging.Logging;
using System;
using System.Reflection;

namespace SelsaRen.Common.Extensibility
{
	public class ExtensibilityLogger : AddinLogger
	{
		private ExtensibilityLogger()
		{
			m_header = "EXTENS:: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
		}

		protected override string Header
		{
			get { return m_header; }

			set { }
		}

		private string m_header;
        
        private static readonly Lazy<ExtensibilityLogger> s_instance = new Lazy<ExtensibilityLogger>(() => new ExtensibilityLogger());

		public static ExtensibilityLogger Instance => s_instance.Value;
	}
}
