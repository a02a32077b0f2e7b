using System;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.DataDiff.Engine.Db;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Engine.ScriptFolder;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    /// <summary>
    /// Base for folder sources that can reload a single file in place; Init only forwards to
    /// ScriptFolderInfo, so a subclass override must still call base to get the datasource and an
    /// empty file list.
    /// </summary>
    public abstract class ScFolderInfoBase : ScriptFolderInfo
    {
        /// <summary>
        /// Reload a file
        /// </summary>
        /// <param name="fileName">A full path to a file</param>
        /// <returns>A true reture value indicates success</returns>
        public abstract bool ReloadFile(String fileName);

        /// <summary>
        /// Init metadata source
        /// </summary>
        /// <param name="connectionInfo">A DataDiffSession object</param>
        public override void Init(DataDiffDatabaseInfo connectionInfo)
        {
            // Resets FilesToParse and stores the datasource that InitDbInfo and ReloadInternal
            // read later.
            base.Init(connectionInfo);
        }
    }
}
