/*
 * Writes the detail section for one XML schema collection into a DocumentGenerator. The caller
 * sets SchemaCollection and then calls Generate. Generate emits a bookmarked title, then the
 * description, properties, dependencies, extended properties, optional permissions and the SQL
 * script, in that order. Which optional parts appear depends on per-object options looked up
 * through DictKey.
 */
namespace SelsaRen.Common.Documenter.Generators
{
	using System.Windows.Forms;
	using Scripting = SelsaRen.Common.Scripting;
	using SelsaRen.Common.Documenter.Contexts;
	using SelsaRen.Common.Documenter.Helpers;
	using SelsaRen.Common.Documenter.Internal;
	using SelsaRen.Common.Documenter.Internal.DataSources;
	using ColumnGenerators = SelsaRen.Common.Documenter.Internal.ColumnGenerators;

	internal class XmlSchemaCollectionGenerator : ObjectGenerator
	{
		/// <summary>
		/// Recomputed on every read from the current SchemaCollection and Context, so it follows
		/// whichever collection was assigned last.
		/// </summary>
		internal string DictKey
		{
			get
			{
				return Helpers.DictKeyProvider.GetObjectKey(ObjectType.XMLSchemaCollection, SchemaCollection, Context);
			}
		}
		public XmlSchemaCollectionGenerator(IDatabaseContext<IDatabaseDatasource> context)
			: base(context)
		{
		}
		public Scripting.Sql2005XmlSchemaCollection SchemaCollection { get; set; }

		internal override void Generate(DocumentGenerator generator)
		{
			// The bookmark wraps only the title, so links to this object land on its heading.
			generator.StartBookmark(Context, SchemaCollection);
			GenerateTitle(generator, SchemaCollection, "XML schema collection", GeneralHelper.GetFullObjectName(this.Database, SchemaCollection, generator.Options));
			generator.EndBookmark();

			// The flag tells the description block whether extended properties are checked for
			// this object.
			GenerateDescription(generator, SchemaCollection, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
			GenerateProperties(generator);

			// Advances partial progress once per collection, between the properties and the
			// dependency sections.
			generator.SetPartialProgressInc();
			GenerateDependencies(generator, SchemaCollection);
			GenerateExtendedProperties(generator, SchemaCollection);

			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
			{
				GenerateObjectPermissions(generator, SchemaCollection, permissionDescriptions);
			}

			GenerateSqlScript(generator, SchemaCollection);
		}

		private void GenerateProperties(DocumentGenerator generator)
		{
			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
			{
				generator.SetStyle(StyleTypes.SecondaryHeader);
				generator.WriteLine("XML schema collection properties");

				TableDescription<IDatabaseContext<IDatabaseDatasource>, Scripting.SqlObject> schemaCollectionTable = new();

				// The Schema column is added only for databases reporting SQL 2005 compatibility;
				// the Owner and ID columns always follow.
				if (Context.Database.IsSql2005Compatible)
				{
					schemaCollectionTable.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<Scripting.SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
				}

				schemaCollectionTable.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<Scripting.SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
				schemaCollectionTable.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<Scripting.SqlObject>(new ColumnGenerators.TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, Scripting.SqlObject>.GetStringDataSimple(DelegateHelper.GetId), Resources.COLUMN_ID));

				TableGenerator<IDatabaseContext<IDatabaseDatasource>, Scripting.SqlObject>.GeneratePropertyTable(generator, Context, SchemaCollection, schemaCollectionTable);
			}
		}

		/// <summary>
		/// Pairs each permission name with its column header; the embedded line break splits
		/// headers such as Take Ownership over two lines. Static initialization means its place
		/// after Generate does not matter.
		/// </summary>
		private static readonly PermissionDescription[] permissionDescriptions = {
			new("ALTER", "Alter"),
			new("CONTROL", "Control"),
			new("EXECUTE", "Execute"),
			new("REFERENCES", "DRI"),
			new("TAKE OWNERSHIP", "Take\r\nOwnership"),
			new("VIEW DEFINITION", "View\r\nDefinition")
		};
	}
}
