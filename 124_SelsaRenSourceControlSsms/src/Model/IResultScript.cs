using SelsaRen.SourceControlTool.ObjectModels;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Interface that has the logic for showing the result script for creating sync script.
    /// </summary>
    internal interface IResultScript
    {
        ///<summary>
        /// Returns the list of of the static data cheched objects.
        ///</summary>
        IList<Tuple<string, string, string>> StaticCheckedObjectsCollection { get; }

        /// <summary>
        /// Generated sync script for synchronization.
        /// </summary>
        string SyncScript { get; }
        /// <summary>
        /// Determines whether Sync script is created.
        /// </summary>
        bool IsSyncScriptCreated { get; }
        /// <summary>
        /// Shows the script for single database.
        /// </summary>
        /// <returns>True if OK is chosen by user.</returns>
        bool ShowExecutionScriptDialog(IWin32Window parent, IUISyncFormFactory factory);
        /// <summary>
        /// Deletes temporary folder.
        /// </summary>
        void DeleteTempFolderUponCancel();
    }
}
