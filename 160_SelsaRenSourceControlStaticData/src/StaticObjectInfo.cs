/*
 * Holds the table name and paths for one static data object and works out where its .xml file lies
 * relative to the repository root. The constructor stores a formatted path, and
 * FindXmlFileForTable may replace it by searching the repository's static data folder.
 */
using System;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControl.StaticData
{
    internal class StaticObjectInfo : IStaticObjectInfo
    {
        public string TableName { get; }
        public string RepoPath { get; }
        public string LocalPath { get; }
        public string XmlPath { get; private set; }

        public StaticObjectInfo(string tblName, string repoPath, string localPath, string xmlPath)
        {
            TableName = tblName;
            RepoPath = repoPath;
            LocalPath = localPath;
            var formattedXmlPath = FormatXmlPath(xmlPath);
            XmlPath = formattedXmlPath;
        }

        private string FormatXmlPath(string xmlPath)
        {
            var formattedXmlPath = xmlPath;
            // Adds 'Tables\' unless 'Tables' already appears anywhere, so 'StaticData\dbo.A.xml'
            // becomes 'Tables\StaticData\dbo.A.xml'.
            if (!xmlPath.StartsWith("Tables") && !xmlPath.Contains("Tables"))
            {
                formattedXmlPath = "Tables\\" + formattedXmlPath;
            }

            return formattedXmlPath;
        }

        /// <summary>
        /// Finds right  xml path by comparing table names
        /// </summary>
        /// <param name="name">Table name</param>
        public void FindXmlFileForTable(string name)
        {
            string xmlPath = null;

            // If the local file exists, the path set by the constructor is kept.
            if (File.Exists(RepoPath + "\\" + LocalPath))
            {
                return;
            }

            // Searches all subfolders; Directory.GetFiles throws DirectoryNotFoundException if the
            // folder is missing.
            var staticDataFilesList = Directory.GetFiles(RepoPath + "\\Tables\\StaticData", "*", SearchOption.AllDirectories).ToList();

            if (!staticDataFilesList.Any())
            {
                return;
            }


            foreach (var file in staticDataFilesList)
            {
                // Takes the first file whose full path contains the name as an ordinal substring.
                if (!file.Contains(name))
                {
                    continue;
                }
                
                xmlPath = file.Substring(RepoPath.Length + 1).Replace("sql", "xml");
                break;
            }

            if (xmlPath == null)
            {
                return;
            }

            var formattedXmlPath = FormatXmlPath(xmlPath);
            XmlPath = formattedXmlPath;
        }
    }
}
