/*
 * Supplies one lazily created add-in logger whose header joins a fixed prefix with the product
 * version.
 */
using System;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using Logging = SelsaRen.Common.Logging.Logging;

namespace SelsaRen.Refactor
{
	/// <summary>
	/// file logging.
	/// </summary>
	public class RefactorLogger : Logging.AddinLogger
	{
		/// <summary>
		/// Lazy's default thread-safe mode builds the logger once, on the first read of Instance.
		/// </summary>
		static private readonly Lazy<RefactorLogger> s_instance = new Lazy<RefactorLogger>(() => new RefactorLogger());

		private readonly string m_header;

		private RefactorLogger()
		{
			m_header = "RFACTR:: " + ProductInfo.Instance.Version;
		}

		static public RefactorLogger Instance
		{
			get { return s_instance.Value; }
		}

		/// <summary>
		/// prepared header
		/// </summary>
		protected override string Header
		{
			get { return m_header; }

			// Assignments are ignored, so the header always stays as built in the constructor.
			set { }
		}
	}
}
