namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search AdminComponent of Backup Operation
	/// </summary>
	public class AdminComponent : SearchComponent
	{
		/// <summary>
		/// This adds no data. It only marks admin components among search components.
		/// </summary>
		internal AdminComponent(object spObject)
			: base(spObject)
		{
		}
	}
}
