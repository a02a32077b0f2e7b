/*
 * Writes the documentation section for one certificate: a bookmarked title, a description, an
 * optional property table, its dependencies and an optional permissions table. Which optional
 * parts appear is decided for each object by option flags looked up under a key built from the
 * object type, the certificate and the context. Certificate must be assigned before Generate runs,
 * because the key, the title and every table read it. A list generator can reuse one instance by
 * reassigning Certificate between calls.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class CertificateGenerator : ObjectGenerator
    {
        public CertificateGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        /// <summary>
        /// The certificate being documented. DictKey and every section of Generate read it, so set
        /// it before each Generate call.
        /// </summary>
        public Sql2005Certificate Certificate { get; set; }

        /// <summary>
        /// Recomputed on every read from the current Certificate, so reassigning Certificate
        /// switches the option flags that apply without building a new generator.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.Certificate, Certificate, Context); }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The bookmark encloses only the title, so links to this certificate land on its
            // heading.
            generator.StartBookmark(Context, Certificate);
            GenerateTitle(generator, Certificate, "Certificate",
                          GeneralHelper.GetFullObjectName(Database, Certificate, generator.Options));
            generator.EndBookmark();

            // The ExtendedProperties flag is passed through rather than tested here.
            // GenerateDescription therefore runs for every certificate and decides what the flag
            // changes.
            GenerateDescription(generator, Certificate,
                                generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey,
                                                                                               "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Certificate properties");
                // Columns appear in the order they are added: name, owner link, begin-dialog flag,
                // id, subject, start date, expiry date and key encryption type. Each one reads its
                // value from the certificate through a DelegateHelper accessor.
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> propertyTable =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                propertyTable.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, null, true));

                propertyTable.Columns.Add(
                    new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));


                // The only column in this table given an explicit width (220).
                propertyTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper
                                                                                       .GetCertificateIsActiveForBeginDialog,
                                                                                   "Is active for begin dialog",
                                                                                   new WidthDescription(220)));

                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId,
                                                                                  Resources.COLUMN_ID));

                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCertificateSubject,
                                                                                  "Subject"));
                propertyTable.Columns.Add(
                    new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCertificateStartDate,
                                                            "Start date"));
                propertyTable.Columns.Add(
                    new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCertificateExpiryDate,
                                                            "Expiry date"));
                propertyTable.Columns.Add(
                    new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCertificateKeyEncryptionType,
                                                            Resources.KEY_ENCRYPTION_TYPE_COLUMN_CAPTION));

                // Renders the described columns for the single Certificate object.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context,
                                                                                  Certificate,
                                                                                  propertyTable);
            }

            // Progress advances once per certificate, whether or not the property section was
            // written.
            generator.SetPartialProgressInc();
            // Dependencies are written without checking any option flag.
            GenerateDependencies(generator, Certificate);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
                GenerateObjectPermissions(generator, Certificate, permissionDescriptions);
        }

        /// <summary>
        /// Shared by every instance and passed to GenerateObjectPermissions. The second value is
        /// display text, in which \r\n breaks two-word names onto two lines.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions =
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("REFERENCES", "DRI"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };
    }
}
