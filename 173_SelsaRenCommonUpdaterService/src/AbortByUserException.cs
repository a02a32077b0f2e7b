/*
 * Exception raised when the user cancels an operation; it always carries a fixed message.
 */
using System;

namespace SelsaRen.Common.UpdaterService
{
	internal class AbortByUserException : ApplicationException
	{
		public AbortByUserException()
			: base("Operation was cancelled by user.")
		{
		}
	}
}
