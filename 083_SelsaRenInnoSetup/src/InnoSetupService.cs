/*
 * Gives the installer script two network helpers. One tests reachability with a single ping, and
 * the other downloads a fixed list of banner bitmaps into a folder. Both report success as a bool
 * and turn exceptions into false instead of letting them escape.
 */
using SelsaRen.Common.Logging;
using System;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelsaRen.InnoSetup
{
    [ComVisible(true)]
    public class InnoSetupService
    {
        public static bool CheckConnection()
        {
            try
            {
                var ping = new Ping();
                var host = "google.com";

                var buffer = new byte[32];
                var timeout = 1000;

                var pingOptions = new PingOptions();

                // Sends one echo with a 32-byte payload and a 1000 ms timeout. A timeout, an
                // unreachable host or a send error all end as false.
                var reply = ping.Send(host, timeout, buffer, pingOptions);
                return reply != null && reply.Status == IPStatus.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// path is joined by plain concatenation, so it must end with a directory separator. For
        /// example, "C:\Tmp\" gives "C:\Tmp\SelsaRenJobLogo.bmp", while "C:\Tmp" gives
        /// "C:\TmpSelsaRenJobLogo.bmp".
        /// </summary>
        public static bool DownloadBanners([MarshalAs(UnmanagedType.LPWStr)] string path)
        {
            string[] banners =
            {
                    "SelsaRenAuditLogo.bmp",
                    "SelsaRenJobLogo.bmp",
                    "SelsaRenLogLogo.bmp",
                    "SelsaRenManageLogo.bmp",
                    "SelsaRenRecoverLogo.bmp",

                    "SelsaRenDiffLogo.bmp",
                    "SelsaRenDataDiffLogo.bmp",
                    "SelsaRenDocLogo.bmp",
                    "SelsaRenSourceControlLogo.bmp",
                    "SelsaRenDevOpstoolkitdashboardLogo.bmp"
                };

            try
            {
                using (var webc = new WebClient())
                {
                    foreach (var banner in banners)
                    {
                        try
                        {
                            // Each response is decoded into a Bitmap before saving, so data that
                            // is not a valid image fails here rather than being written to disk.
                            using (var stream = webc.OpenRead("https://www.vendor.example/images/InstallerBanners/" + banner))
                            using (Bitmap bitmap = new Bitmap(stream))
                            {
                                bitmap.Save(path + banner);
                            }
                        }
                        catch (Exception e)
                        {
                            // Shows the inner exception's message when there is one, then rethrows
                            // so the outer handler logs the error and returns false. Banners later
                            // in the list are not fetched, and those already saved stay on disk.
                            MessageBox.Show((e.InnerException ?? e).Message);
                            throw;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }
    }

}
