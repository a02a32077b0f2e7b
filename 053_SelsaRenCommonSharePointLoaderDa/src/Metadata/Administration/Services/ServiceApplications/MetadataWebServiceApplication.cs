using System;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	/// <summary>
	/// Covers Metadata web service app data to be serialized and gets sent as a message to backup service.
	/// </summary>
	public class MetadataWebServiceApplication : IisWebServiceApplication
	{
		public MetadataWebServiceApplication(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		///     Loads Databases for service
		/// </summary>
		/// <param name="serviceId"></param>
		public override void LoadDatabases(Guid serviceId)
		{
			Databases = new List<Database.DatabaseMetadata>();

			try
			{
				// Unlike the App Management and State variants, this application exposes a single
				// "Database" member, which is wrapped into the Databases list.
				Database = ServiceHelper.InitDatabase(serviceId, Id, "Database");
				// A null database leaves Databases empty instead of adding a null entry.
				if (Database != null)
					Databases.Add(Database);
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to load databases for MetadataWebServiceApplication");
				Logger.Exception(ex);
			}
		}
	}
}
