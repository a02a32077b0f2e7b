using System;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	/// <summary>
	/// Covers state service app data to be serialized and gets sent as a message to backup service.
	/// </summary>
	public class StateServiceApplication : ServiceApplication
	{
		/// <summary>
		/// The State Service derives from ServiceApplication directly, not from the IIS web service
		/// application type.
		/// </summary>
		public StateServiceApplication(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		///     Loads Databases for service
		/// </summary>
		/// <param name="serviceId"></param>
		public override void LoadDatabases(Guid serviceId)
		{
			// An empty list is assigned first, so a failing helper call leaves Databases empty
			// rather than null.
			Databases = new List<Database.DatabaseMetadata>();

			try
			{
				Databases = ServiceHelper.InitDatabases(serviceId, Id, "Databases");
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to load databases for StateServiceApplication");
				Logger.Exception(ex);
			}
		}
	}
}
