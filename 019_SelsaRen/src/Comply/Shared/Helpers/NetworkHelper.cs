/*
 * Probes a URL with a single web request. Only a 200 response counts as accessible. Error statuses
 * and connection failures arrive as WebException, whose full text goes into error; other
 * exceptions propagate.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace SelsaRen.Comply.Shared.Helpers
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
    "CA2241:ProvideCorrectArgumentsToFormattingMethods")]
    public static class NetworkHelper
    {
        public static bool IsUrlAccessible(string url, out string error)
        {
            error = string.Empty;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using(HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException webEx)
            {
                error = webEx.ToString();
                return false;
            }
        }
    }
}
