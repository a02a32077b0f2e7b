/*
 * Reads a server-version XML file into a ServerVersions object that holds the file's Version and
 * DateOfUpdate text plus one ServerVersion for each entry, then returns true. Entries are
 * collected by tag name across the whole document, pairing the i-th BuildVersion, KBArticle, Url,
 * Description and ReleaseDate elements. Load and lookup failures are not caught and propagate to
 * the caller.
 */
using System.Collections.Generic;
using System.Xml;

namespace SelsaRen.Manage.UI.Classes.Helpers
{
    public class ParseXML
    {
        public bool TrytoParse(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            ServerVersions versions = new ServerVersions();

            versions.Version = doc.GetElementsByTagName("Version")[0].InnerText;            
            versions.DateOfUpdate = doc.GetElementsByTagName("DateOfUpdate")[0].InnerText;

            // The entry count is the child count of ChildNodes[1] minus 2. This relies on the root
            // element being the second top-level node and its first two children being Version and
            // DateOfUpdate, so a root with 12 children gives 10 entries.
            int serverNodes = (doc.ChildNodes[1].ChildNodes.Count) - 2;
            List<ServerVersion> versionArray = new List<ServerVersion>();

            for (int i = 0; i < serverNodes; i++)
            { 
                ServerVersion version = new ServerVersion();
                version.BuildVersion = doc.GetElementsByTagName("BuildVersion")[i].InnerText;
                version.KBArticle = doc.GetElementsByTagName("KBArticle")[i].InnerText;
                version.Url = doc.GetElementsByTagName("Url")[i].InnerText;
                version.Description = doc.GetElementsByTagName("Description")[i].InnerText;
                version.ReleaseDate = doc.GetElementsByTagName("ReleaseDate")[i].InnerText;
                versionArray.Add(version);
            }

            versions.ServerVersion = versionArray;
            return true;
        }
    }    
    
    public class ServerVersions
    {
        public string Version { get; set; }

        public string DateOfUpdate { get; set; }

        public List<ServerVersion> ServerVersion { get; set; }       
    }

    public class ServerVersion
    {
        public string BuildVersion { get; set; }

        public string KBArticle { get; set; }

        public string Url { get; set; }

        public string Description { get; set; } 

        public string ReleaseDate { get; set; }
    }
}
