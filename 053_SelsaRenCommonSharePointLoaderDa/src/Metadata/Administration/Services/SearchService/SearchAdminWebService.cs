using System.Collections.Generic;
using Microsoft.SharePoint.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search AdminWebService of Backup Operation
	/// </summary>
	public class SearchAdminWebService : ServiceMetadata
	{
		public SearchAdminWebService(object spObject) : base(spObject)
		{
		}

		[Topology]
		[Ignore]
		public override List<ServiceApplication> Applications { get; internal set; }

		/// <summary>
		/// Load any topology information that exists for this calling service
		/// </summary>
		/// <param name="spObject"></param>
		public override void LoadTopology(object spObject)
		{
			// Passing false to the base loader means the base does not fill Applications, because
			// this method builds that list itself.
			base.LoadTopology(spObject, false);
			List<ServiceApplication> applications = new List<ServiceApplication>();

			SPService searchService = spObject as SPService;
			if (searchService != null && searchService.Applications != null)
			{
				foreach (SPServiceApplication spServiceApplication in searchService.Applications)
				{
					// Every application is wrapped as a plain IisWebServiceApplication, whatever
					// its concrete type.
					IisWebServiceApplication serviceApp = new IisWebServiceApplication(spServiceApplication);
					applications.Add(serviceApp);
				}
			}

			// Applications is always assigned a list, which is empty when the object is not an
			// SPService or has no applications.
			Applications = applications;
		}
	}
}
