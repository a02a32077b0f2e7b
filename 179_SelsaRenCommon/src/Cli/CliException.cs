/*
 * Exception that carries an integer CLI error code with its message. CliProcessor.Process returns
 * that code as the run's result.
 */
using System;

namespace SelsaRen.Common.Cli
{
	/// <summary>
	///<para> This exception is used by all Command-line SDK classes.</para>
	/// </summary>
	public class CliException : Exception
	{
		private readonly int r_cliErrorCode;

		public CliException(int errorCode, string message): this(errorCode, message, null)
		{
		}

		public CliException(int errorCode, string message, Exception ex) : base(message, ex)
		{
			r_cliErrorCode = errorCode;
		}

		public CliException(Enum errorCode) : this(errorCode, errorCode.ToString())
		{
		}

		/// <summary>
		/// An enum code is converted to its underlying integer; the one-argument Enum overload uses
		/// the enum's name as the message.
		/// </summary>
		public CliException(Enum errorCode, string message) : this(Convert.ToInt32(errorCode), message)
		{
		}

		public int CliErrorCode
		{
			get { return r_cliErrorCode; }
		}
	}
}
