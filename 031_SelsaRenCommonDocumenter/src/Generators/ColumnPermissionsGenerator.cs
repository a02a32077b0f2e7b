/*
 * Writes one document section listing the column-level permissions that a single user or role
 * holds on one database object. Generate writes a bookmarked heading and then a table whose rows
 * come from GetPermissions. GetPermissions filters the object's permissions by UserName and
 * expands each column bitmap into one row per matching column. UserName is read only when Generate
 * runs, so it must be set before that call.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Generators
{

    internal class ColumnPermissionsGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// Fixed order of the state columns in the table. Each entry pairs the permission keyword
        /// that PermissionsChecker looks up with the caption shown to the reader.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions =
        {
            new PermissionDescription("SELECT", "Select"),
            new PermissionDescription("UPDATE", "Update"),
            new PermissionDescription("REFERENCES", "References")
        };

        /// <summary>
        /// Object whose permissions are documented; its Key and Name also build the bookmark and
        /// heading text.
        /// </summary>
        private readonly SqlObject obj;

        #endregion Fields

        #region Constructors

        public ColumnPermissionsGenerator(IDatabaseContext<IDatabaseDatasource> context,
            SqlObject obj)
            : base(context)
        {
            this.obj = obj;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// User or role to report on. It is compared with each permission's UserName by exact
        /// string equality, so a null value matches only permissions whose UserName is also null.
        /// </summary>
        internal string UserName { get; set; }

        #endregion Properties

        #region Internal methods

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // The bookmark id joins object key and user name, so each object/user pair gets its
            // own anchor; for example, a key of 42 and user dbo give ColumnPermissions.42.dbo.
            generator.StartBookmark(Context, string.Format(CultureInfo.InvariantCulture, "ColumnPermissions.{0}.{1}", obj.Key, UserName));
            generator.WriteLine(string.Format(CultureInfo.InvariantCulture, "Column permissions on {0} {1} for user/role {2}",
                obj.ObjectClassName, obj.Name, UserName));
            generator.EndBookmark();

            var permissions = GetPermissions();

            var tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, UserPermissions>();
            // When GetPermissions returns no rows, the table shows this text instead.
            tableDesc.OnEmptyList = "No permissions defined";
            tableDesc.TableWidth = new WidthDescription(95.0d, true);
            tableDesc.ShowCount = false;
            tableDesc.Header = "Column permissions";

            // The column-name column comes first, then one state column per column-level permission.
            tableDesc.Columns.Add(new TableColumnDataGenerator<UserPermissions>
                (new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, UserPermissions>.GetStringDataSimple
                (DelegateHelper.GetPermissionsColumnName), "Column"));
            foreach (PermissionDescription permDescription in permissionDescriptions)
            {
                // A new PermissionsChecker is created for each permission so its delegate reports
                // the state image for that permission only.
                tableDesc.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(new PermissionsChecker(permDescription.Permission).GetPermissionImageType,
                    permDescription.Caption, StyleTypes.VerticalMiddle, new WidthDescription(65)));
            }

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, UserPermissions>.GenerateTable
                (generator, Context, permissions, tableDesc);
        }

        #endregion Internal methods

        #region Private methods

        private ObjectPermissionCollection GetPermissions()
        {
            var permissionCollection = new ObjectPermissionCollection();

            // Objects that don't implement ISecuredObject have no column list, so they yield an
            // empty collection and the table falls back to its empty-list text.
            var topObject = obj as ISecuredObject;
            if (topObject != null)
            {
                foreach (SqlPermission permission in obj.Permissions)
                {
                    // Permissions without a column bitmap are skipped here, as are entries
                    // belonging to other users.
                    if (permission != null && permission.ColumnsBitMap != null && permission.UserName == UserName)
                    {
                        foreach (ITopObjectColumn column in topObject.Columns)
                        {
                            // Each column whose ColumnId bit is set gets its own entry; a bitmap
                            // covering column ids 1 and 3 produces two rows for the same
                            // permission type.
                            if (permission.CheckBit(column.ColumnId))
                            {
                                permissionCollection.AddPermission(column, permission.PermissionTypeText, permission.PermissionStateText, false);
                            }
                        }
                    }
                }
            }

            return permissionCollection;
        }

        #endregion Private methods
    }
}
