/*
 * Extends service instance metadata for an SPDatabaseServiceInstance with its authentication mode,
 * credentials, data source and the databases it hosts. Databases is filled by LoadTopology, which
 * calls the base loader first and then wraps each hosted database.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using System;
using System.Collections.Generic;
using System.Security.Principal;
using SPContentDatabase = Microsoft.SharePoint.Administration.SPContentDatabase;
using SPDatabase = Microsoft.SharePoint.Administration.SPDatabase;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances
{
	public class DatabaseServiceInstance : ServiceInstanceMetadata
	{
		#region Constructor

		internal DatabaseServiceInstance(Object spObject) : base(spObject)
		{
			// The constructor walks the databases with the same content/other split but does not
			// assign Databases, which stays null until LoadTopology runs.
			var instance = spObject as Microsoft.SharePoint.Administration.SPDatabaseServiceInstance;
			if (instance != null)
			{
				var databases = new List<DatabaseMetadata>();
				foreach (SPDatabase db in instance.Databases)
				{
					if (db is SPContentDatabase)
					{
						databases.Add(new ContentDatabase(db));
						continue;
					}
					databases.Add(new DatabaseMetadata(db));
				}
			}
		}

		#endregion


		#region Properties
		public DatabaseServiceInstanceAuth AuthMode { get; internal set; }

		[Topology, Ignore]
		public List<DatabaseMetadata> Databases { get; internal set; }

		public bool EnsurePermissionsOnUpdate { get; internal set; }

		public string NormalizedDataSource { get; internal set; }


		public SecureDBCredential SecureDBCredential { get; internal set; }

		#endregion

		#region helper methods
		public override void LoadTopology(object spObject)
		{
			base.LoadTopology(spObject);
			// If spObject is not an SPDatabaseServiceInstance, the cast yields null and
			// LoadDatabases throws NullReferenceException on instance.Databases.
			Databases = LoadDatabases(spObject as Microsoft.SharePoint.Administration.SPDatabaseServiceInstance);
		}

		private List<DatabaseMetadata> LoadDatabases(Microsoft.SharePoint.Administration.SPDatabaseServiceInstance instance)
		{
			var result = new List<DatabaseMetadata>();
			foreach (SPDatabase db in instance.Databases)
			{
				// Content databases become ContentDatabase objects and all others become
				// DatabaseMetadata; the continue keeps each database from being added twice.
				if (db is SPContentDatabase)
				{
					result.Add(new ContentDatabase(db));
					continue;
				}
				result.Add(new DatabaseMetadata(db));
			}
			return result;
		}
		#endregion
	}
}
