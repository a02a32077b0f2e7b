using System.ServiceProcess;

namespace SelsaRen.Manage.Shared.Classes.Helpers
{
    /// <summary>
    /// Represents the current operation/command
    /// </summary>
    public enum Jobs
    {
        /// <summary>
        /// Lower-case names are the member names as used by ToString and parsing.
        /// </summary>
        create,
        edit,
        delete
    }
}
