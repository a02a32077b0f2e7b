using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Search.Ssms
{
    /// <summary>
    /// Defines an interface for the Ssms object type information
    /// </summary>
    public interface ISsmsObjectTypeInformation
    {
        /// <summary>
        /// Index of the folder for this object type; read-only, set by the implementer.
        /// </summary>
        int FolderIndex { get; }
        bool IsNew { get; set; }
        string ObjectName { get; set; }
        Guid ObjectType { get; set; }
        int SubfolderIndex { get; }
    }
}
