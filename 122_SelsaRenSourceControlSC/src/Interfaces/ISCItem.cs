/*
 * Declares a source-controlled project or file item: its name, location, parent, owning system,
 * child items and version history, with calls to read its latest script, fetch other versions and
 * add labels.
 */
using System;
using System.Collections;

using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    /// <summary>
    /// Enumeration for the type of source control system
    /// </summary>
    public enum SourceControlItemType
    {
        Project,
        File
    };

    public interface ISCItem
    {    
        string Name { get;}
        string Location { get; set;}
        SourceControlItemType Type { get;}
        ISCItem Parent { get; }
        ISourceControlSystem SourceControl { get; }
        ArrayList Items { get; }
        SourceControlVersionCollection Versions { get; }
     
        string GetLatestScript();

        ISCItem GetByVersion(string label);

        /// <summary>
        /// This overload finds a version by its number together with a path, while the other
        /// overload uses a label.
        /// </summary>
        ISCItem GetByVersion(long version, string path);

        void AddLabel(string label, string comment);
    }    
}
