/*
 * Flat view over a stored ScConnectionInfoEx: Server and Database are held directly, while the
 * folder and path properties read and write through SCInfo.ScConnectionInfo, so changes land in
 * that nested object. SCInfo and its ScConnectionInfo must be set before any forwarding property
 * is used, or a NullReferenceException follows; a new ScConnectionInfoEx starts with
 * ScConnectionInfo set to null.
 */
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    public class ScInfoWrapper
    {
        ///<summary>
        ///Path for storing scripts with unsupported commands
        ///</summary>
        public string CustomScriptsFolderLocation
        {
            get
            {
                return SCInfo.ScConnectionInfo.CustomScriptsFolderLocation;
            }

            set
            {
                SCInfo.ScConnectionInfo.CustomScriptsFolderLocation = value;
            }
        }

        public string Database { get; set; }

        ///<summary>
        ///Path to the last changes exported terminally
        ///</summary>
        public string LastChangesFolder
        {
            get
            {
                return SCInfo.ScConnectionInfo.LastChangesFolder;
            }

            set
            {
                SCInfo.ScConnectionInfo.LastChangesFolder = value;
            }
        }

        /// <summary>
        /// Writes go through ScConnectionInfo.ProjectPath, which trims the text and turns null into
        /// an empty string, so " src " reads back as src.
        /// </summary>
        public string ProjectPath
        {
            get
            {
                return SCInfo.ScConnectionInfo.ProjectPath;
            }

            set
            {
                SCInfo.ScConnectionInfo.ProjectPath = value;
            }
        }

        public ScConnectionInfoEx SCInfo { get; set; }

        public string Server { get; set; }

        public string SourceControlFolder
        {
            get
            {
                return SCInfo.ScConnectionInfo.SourceControlFolder;
            }

            set
            {
                SCInfo.ScConnectionInfo.SourceControlFolder = value;
            }
        }

        /// <summary>
        /// Both model checks read the nested DatabaseModel; each is false for any value other than
        /// its own, so both can be false at once.
        /// </summary>
        public bool IsDatabaseModelDedicated
        {
            get
            {
                return SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel;
            }
        }

        public bool IsDatabaseModelShared
        {
            get
            {
                return SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel;
            }
        }

        ///<summary>
        ///Path to the folder where object scripts will be store locally for offline work
        ///</summary>
        public string WorkingFolder
        {
            get
            {
                return SCInfo.ScConnectionInfo.WorkingFolder;
            }

            set
            {
                SCInfo.ScConnectionInfo.WorkingFolder = value;
            }
        }
    }
}
