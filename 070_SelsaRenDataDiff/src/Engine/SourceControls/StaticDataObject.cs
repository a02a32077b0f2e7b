/*
 * Holds where a table's static data script lives. Setting the project path normalises it through
 * StaticDataHelper, and StaticDataDirectoryWithFileName joins that path, the Tables\StaticData
 * folder and the script's file name.
 */
using SelsaRen.DataDiff.Common;
using System.IO;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    public class StaticDataObject
    {
        private const string m_staticDataDirectory = @"Tables\StaticData";
        private string m_sourceControlProject;

        public string SourceControlDirectory
        {
            get; set;
        }

        public string SourceControlProject
        {
            get
            {
                return m_sourceControlProject;
            }
            set
            {
                // For example, " $/Proj/Sub/ " is trimmed, its slashes become backslashes, and the
                // ends are stripped to give "Proj\Sub".
                m_sourceControlProject = StaticDataHelper.GetSourceControlProjectPathPart(value);
            }
        }

        public string StaticDataDirectoryWithFileName
        {
            get
            {
                // SourceControlDirectory is not part of the result, so the path is relative to the
                // project.
                return Path.Combine(m_sourceControlProject, m_staticDataDirectory, StaticDataSqlFile);
            }
        }

        public string StaticDataSqlFile
        {
            get; set;
        }

        public string TableName
        {
            get; set;
        }
    }
}
