/*
 * Carries an exception thrown by running script code as its inner exception.
 */
using System;

namespace SelsaRen.Enforce.ScriptingHost
{
	public class ScriptRuntimeException : Exception
	{
		internal ScriptRuntimeException(Exception ex)
			: base("Script Runtime Error.", ex)
		{ }
	}
}
