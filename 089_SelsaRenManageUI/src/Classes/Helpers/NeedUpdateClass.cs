/*
 * Looks up the first entry in a locally stored XML file of server versions that is newer than a
 * given dotted version string, and returns that entry's build version and download text as a
 * two-element array. Each ServerVersion element is read by position: the first child holds a
 * dotted version, the second the build version and the third the download value. Any failure is
 * swallowed and yields {"N/A", "N/A"}. Failures include a missing file, malformed XML, a version
 * with fewer than three parts, or a non-numeric or out-of-range part.
 */
using System;
using System.Xml;
using System.IO;

namespace SelsaRen.Manage.UI.Classes.Helpers
{
    public static class NeedUpdateClass
    {
        internal static string[] NeedUpdateString(string version)
        {
            return NeedUpdate(version);
        }
        public static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenManage", "SQLServerVersionUpdate.xml");
        private static string[] NeedUpdate(string version)
        {
            string[] returnItem = { "N/A", "N/A" };
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);
                XmlNodeList xmlnode = xmlDoc.GetElementsByTagName("ServerVersion");
                string[] Instance = version.Split('.');
                if ((Instance[2] != null))
                {
                    foreach (XmlNode Instance1 in xmlnode)
                    {
                        if ((Instance1.ChildNodes[0] != null))
                        {
                            string[] temp = Instance1.ChildNodes[0].InnerText.Split('.');
                            // For major version 10 the minor parts must also differ by at most 5.
                            // For example, 10.50.1600 against 10.52.4000 matches, because |50-52|
                            // = 2 and 1600 < 4000, but 10.0.1600 against 10.50.4000 does not.
                            if (Instance[0].Equals("10"))
                            {
                                if (Instance[0].Equals(temp[0]) && (Math.Abs(Convert.ToInt16(Instance[1]) - Convert.ToInt16(temp[1])) <= 5) && (Convert.ToInt16(Instance[2]) < Convert.ToInt16(temp[2])))
                                {
                                    string buildVersion = Instance1.ChildNodes[1].InnerText;
                                    string download = Instance1.ChildNodes[2].InnerText;
                                    returnItem = new string[] { buildVersion, download };
                                    break;
                                }
                            }

                            else
                            {
                                // Other major versions compare only the third part and ignore the
                                // minor, so 11.0.2100 matches 11.5.3000 because 2100 < 3000.
                                if (Instance[0].Equals(temp[0]) && (Convert.ToInt16(Instance[2]) < Convert.ToInt16(temp[2])))
                                {
                                    string buildVersion = Instance1.ChildNodes[1].InnerText;
                                    string download = Instance1.ChildNodes[2].InnerText;
                                    returnItem = new string[] { buildVersion, download };
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return returnItem;
        }
    }    
}
