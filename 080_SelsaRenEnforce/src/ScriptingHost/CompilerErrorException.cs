using System;
using System.CodeDom.Compiler;

namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Thrown when a script does not compile; Errors holds the compiler's messages.
	/// </summary>
	public class CompilerErrorException : Exception
	{
		internal CompilerErrorException(CompilerErrorCollection errors)
			: base(errors != null && errors.Count > 0 ? errors[0].ErrorText : "Compiler Error.")
		{
			Errors = errors;
		}

		public CompilerErrorCollection Errors { get; private set; }
	}
}
