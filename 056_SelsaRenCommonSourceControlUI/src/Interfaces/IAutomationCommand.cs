using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Core.Enum;

namespace SelsaRen.Common.SourceControl.UI.Interfaces
{
    /// <summary>
    /// Represents a command for sourcecontrol automation
    /// </summary>
    public interface IAutomationCommand:IMessagesHandler
    {
        /// <summary>
        /// Get or set shared database
        /// </summary>
        string SharedDatabase { get; set; }

        /// <summary>
        /// Get or set source control type
        /// </summary>
        SCNativeType SourceControlType { get; set; }

        /// <summary>
        /// Get or set is development model
        /// </summary>
        bool IsDevelopmentModel { get; set; }

        /// <summary>
        /// Get or set source control user name
        /// </summary>
        string ScUserName { get; set; }

        /// <summary>
        /// Get or set source control password
        /// </summary>
        string ScPassword { get; set; }

        /// <summary>
        /// Get or set source control repository path
        /// </summary>
        string RepositoryPath { get; set; }

        /// <summary>
        /// Get or set source control repository folder
        /// </summary>
        string RepositoryFolder { get; set; }

        /// <summary>
        /// Get or set save SC password or not
        /// </summary>
        bool SaveScPassword { get; set; }

        /// <summary>
        /// Get or set depot(only in case of perforce)
        /// </summary>
        string Depot { get; set; }

        /// <summary>
        /// Get or set windows authentication(only in case of TFS)
        /// </summary>
        bool ScWinAuth { get; set; }

        /// <summary>
        /// Get or set automation operation
        /// </summary>
        Operation Operation { get; set; }

        /// <summary>
        /// Get or set script file path
        /// </summary>
        string FilePath { get; set; }
    }
}
