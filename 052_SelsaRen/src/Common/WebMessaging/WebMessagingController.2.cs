/*
 * Posts product and license details as JSON to a rules endpoint on a thread-pool thread, and
 * raises OnMessageReceived with the deserialized reply. CheckForMessages builds the request from
 * ProductInfo and the caller's license data and sends it to the URL property.
 * CheckForMessagesFromRequest sends a request the caller built to the given url. Both methods
 * return at once, handlers run on the worker thread, and failures are only logged.
 */
namespace SelsaRen.Common.WebMessaging
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Http;
	using System.Text;
	using System.Threading.Tasks;
	using System.Web.Script.Serialization;

	using SelsaRen.Common.Logging;
	using SelsaRen.Common.Misc;


	public class WebMessagingController
	{
		public string URL { get; } = "https://webmessagingapi.example:5000";


		public event Action<WebMessagingResponse> OnMessageReceived;


		public void CheckForMessages(
				DateTime licenseSubscriptionExpiration,
				int numberLicenses,
				ProductState state)
		{
			WebMessagingRequest request = new WebMessagingRequest()
			{
				ProductAppId = ProductInfo.Instance.ProductId,
				ProductAppVersion = ProductInfo.Instance.Version.ToString(),
				LicenceExpiration = licenseSubscriptionExpiration,
				NumberOfLicences = numberLicenses,
				State = state,
				Updated = CheckIfApplicationIsUpdated(ProductInfo.Instance.ProductName)
			};

			// The returned Task is not observed, so SendRequest must catch its own exceptions.
			Task.Run(() => SendRequest(request));
		}


		public void CheckForMessagesFromRequest(WebMessagingRequest request, string url)
		{
			// Adds a handler to the process-wide ServicePointManager callback that accepts a
			// server certificate only when there are no policy errors.
			ServicePointManager.ServerCertificateValidationCallback += delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
			{
				return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
			};

			Task.Run(() => SendRequest(request, url));
		}


		private bool CheckIfApplicationIsUpdated(string ProductName)
		{
			// The indicator file is a one-shot flag. It is deleted on the first check, so only the
			// first request after it appears reports Updated as true. If the delete fails, the
			// method returns false.
			string indicatorFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SelsaRen\\SelsaRenUpdater" + @"\" + ProductName + ".updated";
			if (!File.Exists(indicatorFile))
			{
				return false;
			}

			try
			{
				File.Delete(indicatorFile);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}

			return true;
		}


		private void SendRequest(WebMessagingRequest requestData, string url = null)
		{
			try
			{
				HttpClient httpClient = new HttpClient();
				// A null or empty url falls back to the URL property.
				httpClient.BaseAddress = new Uri(string.IsNullOrEmpty(url) ? URL : url);

				var content = new StringContent(new JavaScriptSerializer().Serialize(requestData), Encoding.UTF8, "application/json");

				var result = httpClient.PostAsync("/api/Rules/GetResponse", content).ConfigureAwait(false);

				// Blocks the worker thread until the POST completes.
				HttpResponseMessage response = result.GetAwaiter().GetResult();

				// Non-success status codes are dropped and no event is raised.
				if (response.IsSuccessStatusCode)
				{
					using (Stream stream = response.Content.ReadAsStreamAsync().Result)
					{
						var streamReader = new StreamReader(stream);
						var text = streamReader.ReadToEnd();

						WebMessagingResponse responseObject = new JavaScriptSerializer().Deserialize<WebMessagingResponse>(text);

						// fire the event
						OnMessageReceived?.Invoke(responseObject);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}
	}
}
