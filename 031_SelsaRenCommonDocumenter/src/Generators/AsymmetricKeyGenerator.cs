/*
 * Writes one asymmetric key's section into a document. SetAsymmetricKey stores the key, then
 * Generate writes a bookmarked title, a description, an optional one-row property table,
 * dependencies and optional permissions. Options are looked up under DictKey, which is built from
 * the key and the context. Unlike the assembly section, this one makes no extended properties call
 * and no SQL script call.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class AsymmetricKeyGenerator : ObjectGenerator
    {
        #region Constructor

        public AsymmetricKeyGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Recomputed from the current key on every read, so it follows the latest SetAsymmetricKey
        /// call.
        /// </summary>
        internal string DictKey
        {
            get
            {
                return DictKeyProvider.GetObjectKey(ObjectType.AsymmetricKey, m_asymmetricKey, Context);
            }
        }
        #endregion
        /// <summary>
        /// The key being documented. It must be set through SetAsymmetricKey before Generate.
        /// AsymmetricKeysGenerator reuses one instance and resets this field for each key.
        /// </summary>
        private Sql2005AsymmetricKey m_asymmetricKey;
        #region Public methods

        public void SetAsymmetricKey(Sql2005AsymmetricKey value)
        {
            m_asymmetricKey = value;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, m_asymmetricKey);
            GenerateTitle(generator, m_asymmetricKey, "Asymmetric key", GeneralHelper.GetFullObjectName(Database, m_asymmetricKey, generator.Options));
            generator.EndBookmark();
            // The description call receives whether ExtendedProperties is checked, although no
            // separate extended properties call follows.
            GenerateDescription(generator, m_asymmetricKey, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine(Resources.ASYMMETRIC_KEY_PROPERTIES);
                // Columns are written in the order added: name, owner, algorithm, key length, ID,
                // then encryption type.
                var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                description.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, null, false));
                description.Columns
                    .Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAsymmetricAlgorithm, Resources.ALGORITHM_COLUMN_CAPTION));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAsymmetricKeyLength, Resources.KEY_LENGTH_COLUMN_CAPTION));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAsymmetricKeyEncryptionType, Resources.KEY_ENCRYPTION_TYPE_COLUMN_CAPTION));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_asymmetricKey, description);
            }
            // Progress advances once per key, whether or not the properties table was written.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, m_asymmetricKey);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, m_asymmetricKey, s_permissionDescriptions);
            }
        }
        #endregion

        /// <summary>
        /// Five permission names with their resource captions, shared by all instances. Unlike the
        /// assembly table, it has no EXECUTE entry.
        /// </summary>
        private readonly static PermissionDescription[] s_permissionDescriptions =
            {
                new PermissionDescription("ALTER", Resources.PERMISSION_ALTER),
                new PermissionDescription("CONTROL", Resources.PERMISSION_CONTROL),
                new PermissionDescription("REFERENCES", Resources.PERMISSION_REFERENCES),
                new PermissionDescription("TAKE OWNERSHIP", Resources.PERMISSION_TAKE_OWNERSHIP),
                new PermissionDescription("VIEW DEFINITION", Resources.PERMISSION_VIEW_DEFINITION)
            };
    }
}
