/*
 * Writes one Service Broker service's section into the document being built: a bookmarked title,
 * its description, a property table, a contracts table, dependencies, extended properties,
 * optional permissions and the SQL script. The caller sets Service and then calls Generate, and
 * the same instance can be reused by assigning a new Service before each call. The per-object
 * option set is looked up through DictKey, so the Properties, Permissions and ExtendedProperties
 * switches all follow the service currently assigned.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class ServiceGenerator : ObjectGenerator
    {
        public ServiceGenerator(IDatabaseContext<IDatabaseDatasource> context) : base (context)
        {
        }

        /// <summary>
        /// Recomputed on every read from the current Service, so it changes whenever Service is
        /// reassigned.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.Service, Service, Context); }
        }

        /// <summary>
        /// Must be set before Generate, because DictKey, the title, the tables and the script all
        /// read it.
        /// </summary>
        public Sql2005Service Service { get; set; }

        internal override void Generate(DocumentGenerator generator)
        {
            // The bookmark encloses only the title, so a link to this service lands on its
            // heading.
            generator.StartBookmark(Context, Service);
            GenerateTitle(generator, Service, "Service", GeneralHelper.GetFullObjectName(Database, Service, generator.Options));
            generator.EndBookmark();
            // The third argument passes whether the ExtendedProperties option is checked for this
            // service.
            GenerateDescription(generator, Service, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            GenerateProperties(generator);
            // Unlike the property table and the permissions, the contracts table is written
            // without any option check.
            GenerateContracts(generator);
            // Advances the progress bar by one step per service, against the maximum the list
            // generator sets from its count.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, Service);
            GenerateExtendedProperties(generator, Service);

            // Permissions are written only when this service's Permissions option is checked.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
                GenerateObjectPermissions(generator, Service, permissionDescriptions);

            GenerateSqlScript(generator, Service);
        }

        private void GenerateContracts(DocumentGenerator generator)
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, IColumn> description =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, IColumn>();

            description.Header = "Contracts";
            description.OnEmptyList = "No contracts defined";
            description.TableWidth = new WidthDescription(95, true);
            description.ShowCount = false;
            // Each contract row is a single link column, with the target object resolved by
            // GetContractInService.
            description.Columns.Add(new TableColumnLinkGenerator<IColumn>(new TableColumnLinkGenerator<IColumn>.GetLinkedObject(DelegateHelper.GetContractInService), "Contract"));
            TableGenerator<IDatabaseContext<IDatabaseDatasource>,IColumn>.GenerateTable(generator, Context, GeneralHelper.GetColumns(Service.Contracts), description);
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            // When the Properties option is unchecked, the heading and the table are both skipped.
            if (!generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
                return;
            
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Service Properties");
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, false));
            description.Columns.Add(new TableColumnLinkGenerator<SqlObject>(new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetOwnerObject), Resources.COLUMN_OWNER, new WidthDescription(450), false));
            description.Columns.Add(new TableColumnLinkGenerator<SqlObject>(new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetServiceQueueObject), "Queue"));
            description.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId), Resources.COLUMN_ID));
            // Writes the service itself as one property table with name, owner, queue and id
            // columns.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, Service, description);
        }

        /// <summary>
        /// Static and readonly, so every instance shares one set of permission names and captions;
        /// three of the captions contain a CR-LF line break.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = new PermissionDescription[]
            {
                new PermissionDescription("ALTER", "Alter"),
                new PermissionDescription("CONTROL", "Control"),
                new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
                new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition"),
                new PermissionDescription("SEND", "Send")
            };
    }
}
