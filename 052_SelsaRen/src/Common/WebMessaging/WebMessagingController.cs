/*
 * Asks a remote rules service for a message to show and raises OnMessageReceived with the decoded
 * reply. CheckForMessages builds the request from product and license data. Both entry points hand
 * the POST to a thread-pool task, so callers return at once and the event fires on that background
 * thread. Exceptions are logged and produce no event.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Standard.Misc;

namespace SelsaRen.Common.WebMessaging
{
    public class WebMessagingController
    {
        public event Action<WebMessagingResponse> OnMessageReceived;

        /// <summary>
        /// Base address used whenever SendRequest gets no url.
        /// </summary>
        public string URL { get; } =
            "https://messaging.example:5000";

        public void CheckForMessages(DateTime licenseSubscriptionExpiration, int numberLicenses, ProductState state)
        {
            WebMessagingRequest requestData = new WebMessagingRequest
            {
                ProductAppId = (long) ProductInfo.Instance.ProductId,
                ProductAppVersion = ProductInfo.Instance.Version.ToString(),
                LicenceExpiration = licenseSubscriptionExpiration,
                NumberOfLicences = numberLicenses,
                State = state,
                Updated = CheckIfApplicationIsUpdated(ProductInfo.Instance.ProductName)
            };

            Task.Run(() => { SendRequest(requestData); });
        }

        public void CheckForMessagesFromRequest(WebMessagingRequest request, string url)
        {
            Task.Run(() => { SendRequest(request, url); });
        }

        /// <summary>
        /// Returns true only once per update: the marker file under the shared updater folder is
        /// deleted when found, so the next check returns false. A failed delete is logged and
        /// reported as false.
        /// </summary>
        private bool CheckIfApplicationIsUpdated(string ProductName)
        {
            string updatedSharedFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                           @"\SelsaRen\SelsaRenUpdater" + @"\" + ProductName + ".updated";

            if (!System.IO.File.Exists(updatedSharedFilePath))
                return false;
            else
            {
                try
                {
                    System.IO.File.Delete(updatedSharedFilePath);
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    return false;
                }
            }

            return true;
        }

        private void SendRequest(WebMessagingRequest requestData, string url = null)
        {
            try
            {
                var client = new HttpClient();
                // A null or empty url falls back to URL; the API path below is joined to this
                // base.
                client.BaseAddress = new Uri(string.IsNullOrEmpty(url) ? URL : url);
                
                var data = new StringContent(requestData.JsonSerialize(),
                    System.Text.Encoding.UTF8, "application/json");

                var response = client.PostAsync("/api/Rules/GetResponse", data).ConfigureAwait(false).GetAwaiter().GetResult();

                // A non-success status ends the call quietly, with no event and no log entry.
                if (!response.IsSuccessStatusCode)
                    return;

                using (var stream = response.Content.ReadAsStreamAsync().Result)
                {
                    string content = new System.IO.StreamReader(stream).ReadToEnd();
                    var extendedMessageData = content.JsonDeserialize<WebMessagingResponse>();
                    // The ?. skips the call when nothing is subscribed; handlers run on the
                    // background task's thread.
                    OnMessageReceived?.Invoke(extendedMessageData);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}
