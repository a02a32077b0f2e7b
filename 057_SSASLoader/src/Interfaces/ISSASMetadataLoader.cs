/*
 * Contract for a metadata reader: a connection check that returns a ConnectionStatus, the server
 * itself, and, looked up by database name, one database along with separate lists of its cubes,
 * data source views and dimensions.
 */
using System.Collections.Generic;
using SSASLoader.Common;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataModels.Server.Database.Dimension;

namespace SSASLoader.Interfaces
{
	public interface ISSASMetadataLoader
	{
		ConnectionStatus CheckConnection();

		ServerMetadata GetServer();

		DatabaseMetadata GetDatabase(string databaseName);

		List<CubeMetadata> GetCubes(string databaseName);

		List<DataSourceViewMetadata> GetDataSourceViews(string databaseName);

		List<DimensionMetadata> GetDimensions(string databaseName);

		string ServerName { get; }
	}
}
