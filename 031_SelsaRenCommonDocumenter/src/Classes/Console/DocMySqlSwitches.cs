using SelsaRen.Common.Documenter.Console;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Cli;

namespace  SelsaRen.Common.Documenter.Classes.Console
{
	/// <summary>
	/// DocCliSwitchs for the MySql application.
	/// </summary>
	internal class DocMySqlSwitches : DocCliSwitches
	{
		/// <summary>
        /// Initializes a new instance of the <see cref="DocMySqlSwitches"/> class.
		/// </summary>
        public DocMySqlSwitches()
		{
        }
	}
}
