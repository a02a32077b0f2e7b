using System;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Compiles a CodeDOM unit with the provider of a script language.
	/// </summary>
	internal class Compiler
	{
		public Compiler(ScriptLanguage language)
		{
			Provider = GetProvider(language);
		}

		public CodeDomProvider Provider { get; private set; }

		public static CodeDomProvider GetProvider(ScriptLanguage language)
		{
			switch (language)
			{
				case ScriptLanguage.CSharp:
					return new Microsoft.CSharp.CSharpCodeProvider();
				case ScriptLanguage.VB:
					return new Microsoft.VisualBasic.VBCodeProvider();
				default:
					throw new NotSupportedException(string.Format("Script language {0} is not supported.", language));
			}
		}

		public CompilerResults Compile(CompilerParameters parameters, CodeCompileUnit unit)
		{
			return Provider.CompileAssemblyFromDom(parameters, unit);
		}
	}
}
