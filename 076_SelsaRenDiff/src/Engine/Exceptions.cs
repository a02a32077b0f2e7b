/*
 * Two serializable application exceptions whose messages come from localized resource strings.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine
{
	/// <summary>
	/// Description of ECaseException.
	/// </summary>
	[Serializable]
	public sealed class ECaseException : ApplicationException
	{
		/// <summary>
		/// The message is the resource text followed by the parameter's ToString().
		/// </summary>
		public ECaseException(object switchParameter) : base(strings.IncorrectSwitchCase + switchParameter.ToString()) {}
	}
	
	/// <summary>
	/// Description of EOpenFileStreamException.
	/// </summary>
  [Serializable]
	public sealed class EOpenFileStreamException : ApplicationException
	{
		/// <summary>
		/// The file name is formatted into the resource text with the current culture, and the
		/// original exception is kept as InnerException.
		/// </summary>
		public EOpenFileStreamException(string fileName, Exception innerException) : base(String.Format(CultureInfo.CurrentCulture, strings.ErrorDuringOpenFile, fileName), innerException) {}
	}
}
