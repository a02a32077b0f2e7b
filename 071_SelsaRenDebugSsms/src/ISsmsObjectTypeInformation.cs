/*
 * Describes one object by its name and type Guid, with a settable flag for whether it is new and
 * two read-only indexes for its folder and sub-folder.
 */
using System;
using SelsaRen.Debug.Ssms;
using SelsaRen.Debug.Ssms.SsmsLibrary;

namespace SelsaRen.Debug.Ssms
{
    public interface ISsmsObjectTypeInformation
    {
        string ObjectName { get; set; }
        System.Guid ObjectType { get; set; }
        bool IsNew { get; set; }
        int FolderIndex { get; }
        int SubFolderIndex { get; }
    }           
}
