using System;

namespace SelsaRen.Common.Documenter.Classes.Console.CliProcess
{
	/// <summary>
	/// Command line processor for MySql.
	/// </summary>
	internal class DocMySqlCliProcess
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DocMySqlCliProcess"/> class.
		/// </summary>
		public DocMySqlCliProcess()
		{
		}
	}
}
