using System;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Represents an abstract declaration of object that incapsulates information about
    /// concrete source control method for working with labels
    /// </summary>
    public interface ISourceControlLabel : ISourceControlObjectState
    {
        string Name { get; }
        /// <summary>
        /// Version of the item that the label marks.
        /// </summary>
        long VersionNumber { get; }
        string UserName { get; }
        /// <summary>
        /// Login is kept apart from UserName, which may be a display name.
        /// </summary>
        string UserLogin { get; }
        DateTime Date { get; }
        string Comment { get; }
    }
}
