/*
 * Compares the version number in a remote version XML file with the local copy, and when the
 * remote one is higher, downloads it over the local file in the background. CheckXmlVersion drives
 * the flow: a ping decides whether to go online, CheckVersion reads both versions, and Completed
 * reports the result once the asynchronous download ends. When offline, the interactive path opens
 * a manual update form on the same folder.
 */
using SelsaRen.Discover.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Discover.UI.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Discover.UI.Helpers
{
    /// <summary>
    ///   Checks and updates the SQL Server version XML file
    /// </summary>
    public class UpdateXmlFile
    {
        /// <summary> Did we need to update XML file?</summary>
        public static bool NeedUpdate { get; set; }

        /// <summary>
        /// Check the current version of xml file and update it if needed
        /// </summary>
        /// <param name="updateChecked">Set to true if the Check for Update is clicked manually</param>
        /// <returns>bool</returns>
        public static bool CheckXmlVersion(bool? updateChecked = null)
        {
            // Set on entry; each return below passes this value back.
            NeedUpdate = true;
            string serverFilePath = @"https://updates.example/updater/SQLServerVersionUpdate.xml";
            string localFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDiscover", "SQLServerVersionUpdate.xml");
            string updateDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelsaRen", "SelsaRenDiscover");
            // Any ping reply other than Success, or any exception, takes the offline branch.
            if (CheckForInternetConnection())
            {
                try
                {
                    var (serverVersion, localVersion, dateOfUpdate) = CheckVersion(serverFilePath, localFilePath);
                    // Both strings must parse as 16-bit integers. A non-numeric or out-of-range
                    // value throws and is reported by the catch below.
                    var serverVersionNumber = Convert.ToInt16(serverVersion);
                    var localVersionNumber = Convert.ToInt16(localVersion);
                    if (serverVersionNumber > localVersionNumber)
                    {
                        // A non-null flag first asks through UpdateXmlForm and stops unless the
                        // user confirms with OK; a null flag downloads without asking.
                        if (updateChecked != null)
                        {
                            Form _updateForm = new UpdateXmlForm(serverVersion, localVersion, dateOfUpdate, true);
                            _updateForm.ShowDialog();

                            if (_updateForm.DialogResult != DialogResult.OK)
                                return (NeedUpdate);
                        }
                        // DownloadFileAsync returns at once, so this method returns before the
                        // file is written; success or failure is reported later by Completed.
                        WebClient _webClient = new WebClient();
                        _webClient.DownloadFileCompleted += Completed;
                        _webClient.DownloadFileAsync(new Uri(serverFilePath), localFilePath);
                    }
                    else
                    {
                        // The no-update notice appears only for a null flag.
                        if (updateChecked == null)
                            MetroMessage.Info(null, Resources.NoNeedUpdate);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    MetroMessage.Info(null, Resources.NotPossibleToVerify);
                }
            }
            else
            {
                // When offline with a non-null flag, nothing is shown.
                if (updateChecked == null)
                {
                    ManualXmlUpdate manualUpdateForm = new ManualXmlUpdate(updateDirectory);
                    manualUpdateForm.ShowDialog();
                }
            }

            return NeedUpdate;

        }

        /// <summary>
        /// Check for internet connection
        /// </summary>
        /// <returns>bool value - true if internet connection exist</returns>
        private static bool CheckForInternetConnection()
        {
            try
            {
                Ping myPing = new Ping();
                string host = "8.8.8.8";
                PingReply reply = myPing.Send(host);
                return reply.Status == IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// an event that was triggered when the download is complete
        /// </summary>
        /// <param name="sender">The sender</param>        
        /// <param name="e">The e</param>        
        private static void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled or failed download shows the cannot-verify message, but only an error is
            // logged.
            if (e.Error != null || e.Cancelled)
            {
                if (e.Error != null)
                    Logger.Exception(e.Error);
                MetroMessage.Info(null, Resources.NotPossibleToVerify);
                return;
            }
            MetroMessage.Info(null, Resources.UpdateComplete);
        }

        /// <summary>
        /// Read the version of xml files
        /// </summary>
        public static (string, string, string) CheckVersion(string serverFilePath, string localFilePath)
        {
            // Used when no local file exists, so a missing copy counts as version 1 and any remote
            // version above 1 triggers a download.
            string localVersion = "0001";

            XmlDocument doc = new XmlDocument();
            doc.Load(serverFilePath);

            // Only the first Version and DateOfUpdate elements are read. If a tag is absent, the
            // indexer yields null and this line throws.
            string serverVersion = doc.GetElementsByTagName("Version")[0].InnerText;
            string dateOfUpdate = doc.GetElementsByTagName("DateOfUpdate")[0].InnerText;

            if (File.Exists(localFilePath))
            {
                XmlDocument localDoc = new XmlDocument();
                localDoc.Load(localFilePath);

                localVersion = localDoc.GetElementsByTagName("Version")[0].InnerText;
            }

            return (serverVersion, localVersion, dateOfUpdate);
        }
    }
}
