using System;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Represents an abstract declaration of object that incapsulates information about
    /// concrete source control method for managing objects versions
    /// </summary>
    public interface ISourceControlVersion : ISourceControlObjectState
    {
        /// <summary>
        /// Numeric revision; Find on the version list looks entries up by this value.
        /// </summary>
        long VersionNumber { get; }

        /// <summary>
        /// gets date and time of action or version of file/folder
        /// </summary>
        DateTime Date { get; }

        string Comment { get; }
        string UserName { get; }
        string UserLogin { get; }

        /// <summary>
        /// gets code value of action in a concrete implementation
        /// can be one of the changes value which determines an action or one of the merge values 
        /// indicating action of 1st merge type but as version change 
        /// (branching or merge to this branch) 
        /// </summary>
        string Action { get; }

    }
}
