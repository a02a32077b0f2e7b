namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	/// <summary>
	/// Covers scale-out database service app base data to be serialized and gets sent as a message to backup service.
	/// </summary>
	public class ScaleOutDatabaseServiceApplicationBase : IisWebServiceApplication
	{
		/// <summary>
		/// This type only adds a distinct type name for scale-out service applications, and its
		/// data comes entirely from the base class.
		/// </summary>
		public ScaleOutDatabaseServiceApplicationBase(object spObject)
			: base(spObject)
		{
		}
	}
}
