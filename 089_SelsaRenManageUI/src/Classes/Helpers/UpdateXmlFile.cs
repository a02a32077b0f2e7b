/*
 * Checks whether a newer copy of the server-version XML file is published online and, if so,
 * downloads it over the local copy in the common application data folder. CheckXmlVersion first
 * pings a fixed host to test connectivity. CheckVersion then loads the remote file and, when
 * present, the local one, and their Version values are compared as integers. When updateChecked is
 * null, no confirmation is asked, a message reports that no update is needed, and a manual update
 * dialog opens when offline. Any non-null value asks for confirmation before downloading and
 * otherwise stays silent. The download runs asynchronously, and Completed reports how it ended.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Discover.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;

namespace SelsaRen.Manage.UI.Classes.Helpers
{
    public class UpdateXmlFile
    {
        /// <summary>
        /// Set to true at the start of every CheckXmlVersion call and returned from each of its
        /// exits.
        /// </summary>
        public static bool NeedUpdate { get; set; } 
        public static bool CheckXmlVersion(bool? updateChecked = null)
        {
            NeedUpdate = true;

            string serverFilePath = "https://updates.example/updater/SQLServerVersionUpdate.xml";
            string localFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenManage", "SQLServerVersionUpdate.xml");            
            string localFilePathFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenManage");

            if (CheckForInternetConnection())
            {
                try
                {
                    var versions = CheckVersion(serverFilePath, localFilePath);                    
                    // Versions are parsed with Convert.ToInt16, so "0012" beats "0011".
                    // Non-numeric text or values above 32767 throw and end in the
                    // NotPossibleToVerify message below. An equal or newer local version means no
                    // download.
                    int serverVersion = Convert.ToInt16(versions.serverVersion);                    
                    int localVersion = Convert.ToInt16(versions.localVersion);
                    if (serverVersion > localVersion)
                    {
                        if (updateChecked != null)
                        {
                            UpdateXmlForm updateForm = new UpdateXmlForm(versions.serverVersion, versions.localVersion, versions.updateDate, true);
                            updateForm.ShowDialog();

                            // Any dialog result other than OK returns without downloading, leaving
                            // the local file as it was.
                            if (updateForm.DialogResult != DialogResult.OK)
                            {
                                return NeedUpdate;
                            }
                        }

                        // DownloadFileAsync returns at once, so CheckXmlVersion returns before the
                        // file is written, and Completed reports the result later.
                        WebClient Client = new WebClient();
                        Client.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);                        
                        Client.DownloadFileAsync(new System.Uri(serverFilePath), localFilePath);
                    }
                    else
                    {
                        if (updateChecked == null)
                        {
                            MetroMessage.Info(null, Resources.NoNeedUpdate);
                        }
                    }
                }

                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    MetroMessage.Info(null, Resources.NotPossibleToVerify);
                }
            }

            else if (updateChecked == null)
            {
                ManualXmlUpdate manualUpdate = new ManualXmlUpdate(localFilePathFolder);
                manualUpdate.ShowDialog();
            }

            return NeedUpdate;
        }
        /// <summary>
        /// A reply status other than Success, or any exception from the ping, counts as offline.
        /// </summary>
        private static bool CheckForInternetConnection()
        {
            try
            {
                Ping myPing = new Ping();
                String host = "8.8.8.8";
                PingReply reply = myPing.Send(host);
                return (reply.Status == IPStatus.Success);
            }
            catch
            {
                return false;
            }
        }
        static void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // An error and a cancellation both show the same message, and only an error is logged.
            if (e.Error != null || e.Cancelled)
            {
                if (e.Error != null)
                {
                    Logger.Exception(e.Error);
                }
                MetroMessage.Info(null, Resources.NotPossibleToVerify);
                return;
            }
            MetroMessage.Info(null,Resources.UpdateComplete);
        }
        public static (string serverVersion, string localVersion, string updateDate) CheckVersion(string serverFilePath, string localFilePath)
        {
            // Used when no local file exists, so any server version above 1 triggers an update.
            string localVersion ="0001";

            XmlDocument doc = new XmlDocument();
            // The remote file is read over the network, and failures throw into CheckXmlVersion's
            // catch.
            doc.Load(serverFilePath);
            string serverVersion = doc.GetElementsByTagName("Version")[0].InnerText;
            string updateDate = doc.GetElementsByTagName("DateOfUpdate")[0].InnerText;

            if (File.Exists(localFilePath))
            {
                XmlDocument doc1 = new XmlDocument();
                doc1.Load(localFilePath);
                localVersion = doc1.GetElementsByTagName("Version")[0].InnerText;
            }
            
            return (serverVersion, localVersion, updateDate);
        }
    }
}
