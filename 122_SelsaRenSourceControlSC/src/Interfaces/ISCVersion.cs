using System;
namespace SelsaRen.SourceControl.SC.Interfaces
{
    /// <summary>
    /// Interface for dealing with a specific version on source controlled files 
    /// </summary>
    public interface ISCVersion
    {
        /// <summary>
        /// Parent is the item that owns this history entry. Item is the item content as it was at
        /// VersionNumber.
        /// </summary>
        ISCItem Parent {get;}
        string Action { get;}
        string Comment { get;}
        DateTime Date { get;}
        string Label {get;}
        string LabelComment {get;}
        string UserName { get;}
        long VersionNumber { get;}
        ISCItem Item { get; }
    }
}
