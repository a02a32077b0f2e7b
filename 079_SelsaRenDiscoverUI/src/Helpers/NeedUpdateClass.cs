/*
 * Looks up the shared version XML file for an entry newer than a dotted server version string, and
 * returns that entry's link and article text. If nothing matches or anything fails, it returns two
 * "N/A" strings instead. NeedUpdateString only forwards to NeedUpdate, which reloads filePath on
 * every call. ParseXML separately loads a file into ServerVersions and ServerVersion objects.
 */
using System;
using System.Xml;
using System.IO;

namespace SelsaRen.Discover.UI.Helpers
{
    public static class NeedUpdateClass
    {
        /// <summary>
        /// UpdateXmlFile downloads to this same location, so lookups here read the latest completed
        /// download.
        /// </summary>
        public static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDiscover", "SQLServerVersionUpdate.xml");

        internal static string[] NeedUpdateString(string version)
        {
            return NeedUpdate(version);
        }

        private static string[] NeedUpdate(string version)
        {
            // This default survives if the file is missing or malformed, the version has fewer
            // than three parts, a part is not a 16-bit number, or no entry matches. The empty
            // catch below leaves it as is.
            string[] result = new string[2] { "N/A", "N/A" };
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNodeList nodes = doc.GetElementsByTagName("ServerVersion");
                string[] ver = version.Split('.');

                if (ver[2] != null)
                {
                    foreach (XmlNode item in nodes)
                    {
                        if (item.ChildNodes[0] != null)
                        {
                            // Child 0 is read as the entry's version, child 1 as its link and
                            // child 2 as its article.
                            string[] xmlVersion = item.ChildNodes[0].InnerText.Split('.');

                            // Major version 10 also needs the minor parts within 5 of each other.
                            // For example, 10.50.1600 against 10.50.4000 matches (diff 0, 1600 <
                            // 4000), but 10.0.1600 does not (diff 50). Other majors ignore the
                            // minor part.
                            if (ver[0].Equals("10"))
                            {
                                if (ver[0].Equals(xmlVersion[0]) && (Math.Abs(Convert.ToInt16(ver[1]) - Convert.ToInt16(xmlVersion[1])) <= 5)
                                && Convert.ToInt16(ver[2]) < Convert.ToInt16(xmlVersion[2]))
                                {
                                    string webLink = item.ChildNodes[1].InnerText;
                                    string kbArticle = item.ChildNodes[2].InnerText;

                                    result = new string[2] { webLink, kbArticle };
                                    // The first matching entry in document order wins.
                                    break;
                                }
                            }
                            else
                            {
                                if (ver[0].Equals(xmlVersion[0]) && Convert.ToInt16(ver[2]) < Convert.ToInt16(xmlVersion[2]))
                                {
                                    string webLink = item.ChildNodes[1].InnerText;
                                    string kbArticle = item.ChildNodes[2].InnerText;

                                    result = new string[2] { webLink, kbArticle };
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }

            return result;
        }
    }

    public class ParseXML
    {
        public bool TrytoParse(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);

            Classes.ServerVersions sv = new Classes.ServerVersions();
            sv.Version = doc.GetElementsByTagName("Version")[0].InnerText;
            sv.DateOfUpdate = doc.GetElementsByTagName("DateOfUpdate")[0].InnerText;

            // Treats document child 1 as the root; its Version and DateOfUpdate children are
            // subtracted, leaving the entry count.
            int mainNodeCount = doc.ChildNodes[1].ChildNodes.Count - 2;

            System.Collections.Generic.List<Classes.ServerVersion> listSV = new System.Collections.Generic.List<Classes.ServerVersion>();

            for (int i = 0; i < mainNodeCount; i++)
            {
                Classes.ServerVersion sv1 = new Classes.ServerVersion();

                // Entry i takes the i-th occurrence of each tag anywhere in the document, so every
                // entry needs all five tags to stay aligned. Exceptions propagate from this
                // method.
                sv1.BuildVersion = doc.GetElementsByTagName("BuildVersion")[i].InnerText;
                sv1.KBArticle = doc.GetElementsByTagName("KBArticle")[i].InnerText;
                sv1.Url = doc.GetElementsByTagName("Url")[i].InnerText;
                sv1.Description = doc.GetElementsByTagName("Description")[i].InnerText;
                sv1.ReleaseDate = doc.GetElementsByTagName("ReleaseDate")[i].InnerText;

                listSV.Add(sv1);
            }

            sv.ServerVersion = listSV;
            return true;
        }
    }
}
