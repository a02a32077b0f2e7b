using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Objects.DataClasses;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Shared.Exporting;
using Xunit;

namespace ComplyReports.Tests
{
	// Mono's System.Data.Entity carries none of the schemas it checks a model against, so the model the exported reports'
	// delete names (res://*/Shared.Exporting.CrdModel.*) is loaded here by Entity Framework 6, which reads the same files.
	public class ExportedReportModelTests
	{
		static ItemCollection[] LoadModel(out EntityConnectionStringBuilder builder)
		{
			SqlSettings.CrdConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=SelsaRenCrd;Integrated Security=true";
			builder = new EntityConnectionStringBuilder(SqlSettings.CrdEntityConnectionString);
			var artifacts = builder.Metadata.Split('|');
			Func<string, XmlReader[]> artifact = extension => new[] { XmlReader.Create(typeof(SqlSettings).Assembly.GetManifestResourceStream(artifacts.Single(a => a.EndsWith(extension)).Substring("res://*/".Length))) };
			var edm = new EdmItemCollection(artifact(".csdl"));
			var store = new StoreItemCollection(artifact(".ssdl"));
			return new ItemCollection[] { edm, store, new StorageMappingItemCollection(edm, store, artifact(".msl")) };
		}

		// The site's delete (ExportProcessor.DeleteInCrd) and the console's (ExportModel.DeleteInCrd: the report with its rows)
		// are built over 184's tables with no server: the mapping's views generate without errors.
		[Fact]
		public void ExportedReportModelLoadsAndBuildsTheDeleteQueriesOverTheRepositoryTables()
		{
			EntityConnectionStringBuilder builder;
			var model = LoadModel(out builder);
			var errors = new List<EdmSchemaError>();
			((StorageMappingItemCollection)model[2]).GenerateViews(errors);
			Assert.Empty(errors);

			var connection = new EntityConnection(new MetadataWorkspace(() => (EdmItemCollection)model[0], () => (StoreItemCollection)model[1], () => (StorageMappingItemCollection)model[2]), new SqlConnection(builder.ProviderConnectionString));
			var command = connection.CreateCommand();
			command.Parameters.AddWithValue("name", "ann\\report.pdf");
			command.Parameters.AddWithValue("user", "ann");
			command.Parameters.AddWithValue("id", Guid.NewGuid());
			command.CommandText = "SELECT VALUE r FROM SelsaRenCrdEntities.ExportedReport_Var AS r WHERE r.DocumentFilename = @name AND r.UserName = @user";
			Assert.Contains("FROM [SelsaRen].[ExportedReport#Var]", command.ToTraceString());
			command.CommandText = "SELECT VALUE c FROM SelsaRenCrdEntities.ExportedReport_Const AS c WHERE c.Id = @id";
			Assert.Contains("FROM [SelsaRen].[ExportedReport#Const]", command.ToTraceString());
			command.CommandText = "SELECT VALUE r FROM SelsaRenCrdEntities.ExportedReport_Const AS c, c.ExportedReport_Var AS r WHERE c.Id = @id";
			var sql = command.ToTraceString();
			Assert.Contains("FROM [SelsaRen].[ExportedReport#Var]", sql);
			Assert.Contains("[Id] = @id", sql);
		}

		// The conceptual model is the one the entity classes' attributes and the context name; each table and column the store
		// model names is one 184's schema scripts create.
		[Fact]
		public void ExportedReportModelMatchesTheEntityClassesAndTheRepositorySchema()
		{
			EntityConnectionStringBuilder builder;
			var model = LoadModel(out builder);
			var container = ((EdmItemCollection)model[0]).GetItems<EntityContainer>().Single();
			Assert.Equal("SelsaRenCrdEntities", container.Name);
			foreach (var type in new[] { typeof(ExportedReport_Const), typeof(ExportedReport_Var) })
			{
				var entityType = container.GetEntitySetByName(type.Name, false).ElementType;
				Assert.Equal("SelsaRenCrdModel." + type.GetCustomAttribute<EdmEntityTypeAttribute>().Name, entityType.FullName);
				foreach (var property in type.GetProperties().Where(p => p.IsDefined(typeof(EdmScalarPropertyAttribute))))
				{
					var attribute = property.GetCustomAttribute<EdmScalarPropertyAttribute>();
					Assert.Equal(attribute.IsNullable, entityType.Properties[property.Name].Nullable);
					Assert.Equal(attribute.EntityKeyProperty, entityType.KeyMembers.Contains(property.Name));
				}
				foreach (var property in type.GetProperties().Where(p => p.IsDefined(typeof(EdmRelationshipNavigationPropertyAttribute))))
				{
					var attribute = property.GetCustomAttribute<EdmRelationshipNavigationPropertyAttribute>();
					var navigation = entityType.NavigationProperties[property.Name];
					Assert.Equal(attribute.RelationshipNamespaceName + "." + attribute.RelationshipName, navigation.RelationshipType.FullName);
					Assert.Equal(attribute.TargetRoleName, navigation.ToEndMember.Name);
				}
			}

			foreach (var set in ((StoreItemCollection)model[1]).GetItems<EntityContainer>().Single().BaseEntitySets.OfType<EntitySet>())
			{
				var table = set.MetadataProperties["Table"].Value;
				var script = new StreamReader(typeof(ComplyDbManager).Assembly.GetManifestResourceStream("SelsaRen.Comply.Crd.Api.CrdSchema." + table + ".sql")).ReadToEnd();
				Assert.Contains("CREATE TABLE " + set.MetadataProperties["Schema"].Value + ".[" + table + "]", script);
				Assert.All(set.ElementType.Properties, column => Assert.Contains("[" + column.Name + "]", script));
			}
		}
	}
}
