using System;
using System.Net;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Misc
{
    public static class NetworkUtils
    {
        private const int TIMEOUT_MS = 5000;

        /// <summary>
        /// True when the server behind the address answers at all, even with an HTTP error.
        /// </summary>
        public static bool CheckConnection(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = TIMEOUT_MS;
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                ex.Response.Dispose();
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
