using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.Logging;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Encapsulates interpretation from platform dependent parameters to platform independed objects
    /// </summary>
    internal class TFSControlParametersInterpretator
    {
        /// <summary>
        /// Gets the source control lock type
        /// </summary>
        /// <param name="lockStatus">true for checkedout status, otherwise false</param>
        /// <returns>Returns lock status interpretation for TFS</returns>
        internal static LockLevel GetLockType(bool lockStatus)
        {
            // Unlocked maps to Unchanged, which keeps any existing lock rather than removing it.
            return lockStatus ? LockLevel.CheckOut : LockLevel.Unchanged;
        }

        /// <summary>
        /// Gets the TFS recursion type
        /// </summary>
        /// <param name="recursive"></param>
        /// <returns>Returns the TFS recursion type</returns>
        internal static RecursionType GetRecursionType(bool recursive)
        {
            // Non-recursive maps to None, meaning the item alone, not its direct children.
            return recursive ? RecursionType.Full : RecursionType.None;
        }
    }
}
