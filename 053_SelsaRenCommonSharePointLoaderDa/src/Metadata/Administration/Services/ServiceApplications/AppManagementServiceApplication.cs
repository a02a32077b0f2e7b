using System;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	/// <summary>
	/// Covers Application management service data to be serialized and gets sent as a message to backup service.
	/// </summary>
	public class AppManagementServiceApplication : IisWebServiceApplication
	{
		public AppManagementServiceApplication(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		///     Loads Databases for service
		/// </summary>
		/// <param name="serviceId"></param>
		public override void LoadDatabases(Guid serviceId)
		{
			// Databases is reset to an empty list first, so that if the helper throws, callers see
			// an empty list rather than a stale or null one.
			Databases = new List<Database.DatabaseMetadata>();

			try
			{
				Databases = ServiceHelper.InitDatabases(serviceId, Id, "Databases");
			}
			catch (Exception ex)
			{
				// A failure here is logged and swallowed, so one broken service does not stop the
				// rest of the farm from loading.
				Logger.Error("Failed to load databases for AppManagementServiceApplication");
				Logger.Exception(ex);
			}
		}
	}
}
