/*
 * Exception subclass that only passes a message to the base Exception.
 */
using System;

namespace SelsaRen.Common.DataScriptLoader
{
	public class ParserException : Exception
	{
		public ParserException(string message)
			: base(message)
		{
		}
	}
}
