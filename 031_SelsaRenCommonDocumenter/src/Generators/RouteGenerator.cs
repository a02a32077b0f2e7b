/*
 * Writes the documentation section for one route: a bookmarked title, its description, a property
 * table, dependencies, extended properties, object permissions and its SQL script, in that order.
 * Optional parts are gated by options looked up under DictKey. DictKey is rebuilt from the current
 * Route on every read, so one instance can document many routes as long as Route is set before
 * each Generate call. The progress counter moves forward once per route, between the property
 * table and the dependencies.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class RouteGenerator : ObjectGenerator
    {
        /// <summary>
        /// Dictionary key of generator
        /// </summary>
        internal string DictKey
        {
            get
            {
                // Computed on each read, so the key always follows whatever Route is currently
                // assigned.
                return DictKeyProvider.GetObjectKey(ObjectType.Route, Route, Context);
            }
        }

        /// <summary>
        /// Routes get only four permission columns; the captions containing \r\n wrap their heading
        /// onto two lines.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = new PermissionDescription[] 
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };

        /// <summary>
        /// Route we are documenting
        /// </summary>
        public Sql2005Route Route
        {
            // Must be set before Generate, since every section and DictKey read it.
            get;
            set;
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Active context</param>
        public RouteGenerator(IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource> context)
            : base(context)
        {}

        /// <summary>
        /// Generate table description
        /// </summary>
        /// <param name="generator">Generator we are generating to</param>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, Route);
            GenerateTitle(generator, Route, "Route", GeneralHelper.GetFullObjectName(Database, Route, generator.Options));
            generator.EndBookmark();

            GenerateDescription(generator, Route, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            GenerateProperties(generator);
            // Exactly one progress step per route, taken even when the Properties option is off.
            generator.SetPartialProgressInc();
            // Dependencies and extended properties are requested here without any option check.
            GenerateDependencies(generator, Route);
            GenerateExtendedProperties(generator, Route);
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
                GenerateObjectPermissions(generator, Route, permissionDescriptions);
            GenerateSqlScript(generator, Route);
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            // With the Properties option unchecked, both the "Route properties" header and the
            // whole table are skipped.
            if (!generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
                return;

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Route properties");

            TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject> tableDescr = new TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>();
            // Eight columns in all: the name, an owner link, address, mirror address, broker
            // instance, id, service name and expiration time, each value read through
            // DelegateHelper.
            tableDescr.Columns.Add(new TableColumnObjectNameGenerator(false));
            tableDescr.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRouteAddress, "Address"));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRouteMirrorAddress, "Mirror address"));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRouteBrokerInstance, "Broker instance"));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRouteServiceName, "Service name"));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRouteExpirationTime, "Expiration time"));

            TableGenerator<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, Route, tableDescr);
        }
   }
}
