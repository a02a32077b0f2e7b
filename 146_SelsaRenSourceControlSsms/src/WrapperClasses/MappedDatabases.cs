using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.Ssms;
namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
	/// <summary>
	/// Provides the means for retrieval of all mapped databases.
	/// </summary>

	internal class MappedDatabases: IMappedDatabases
	{
		public IDatabaseMappingInfo GetDatabaseMappingInfo(string server, string database)
		{
			// Every lookup goes to WrapperContainer; this class holds no state of its own.
			return WrapperContainer.GetDatabaseMapping(server, database);
		}
	}
}
