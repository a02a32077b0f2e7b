/*
 * Documents one database user as an HTML page. The constructor registers the on/off options for
 * users once per DictKey, taking each value from the user options in the database's common
 * options. IsChecked reads those options back, and Documenting uses them to decide which index
 * entries and page sections appear. Documenting fills the user.htm template in place with index
 * entries, roles, owned objects, login, authentication, permissions, extended properties and DDL,
 * then hides disabled blocks and writes the result file. Roles are only read here, so
 * UserCollection.ReloadMetadata must fill them beforehand.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class User : SqlDatabaseObject
    {
        /// <summary>
        /// Role names the user belongs to. UserCollection.ReloadMetadata fills them, and
        /// Documenting and the users list page read them.
        /// </summary>
        public System.Collections.Specialized.StringCollection Roles { get; } = new System.Collections.Specialized.StringCollection();

        public User(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // Options are kept per DictKey in a shared collection, so only the first User created
            // for a key builds the list. Later instances reuse it, and IsChecked looks options up
            // by name.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> optionSet = new List<DbObjectOption>();
                DumpUserOptions userOptions = m_database.CommonOptions.DbOptions.UserOptions;

                foreach (UserOptionTypes item in Enum.GetValues(typeof(UserOptionTypes)))
                {
                    // Checked starts true, but every handled case below overwrites it from the
                    // user options. Name is the enum member name, which is the text IsChecked
                    // searches for.
                    DbObjectOption option = new DbObjectOption
                    {
                        Name = item.ToString(),
                        Checked = true
                    };
                    switch (item)
                    {
                        case UserOptionTypes.DbPermissions:
                            option.Checked = userOptions.DbPermissions;
                            option.Display = GuiStrings.DBPermissiOns;
                            break;

                        case UserOptionTypes.ExtendedProperties:
                            option.Checked = userOptions.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;

                        case UserOptionTypes.Objects:
                            option.Checked = userOptions.Objects;
                            option.Display = GuiStrings.ObjectsJ;
                            break;

                        case UserOptionTypes.Permissions:
                            option.Checked = userOptions.Permissions;
                            option.Display = GuiStrings.PerMissions;
                            break;

                        case UserOptionTypes.Properties:
                            option.Checked = userOptions.Properties;
                            option.Display = GuiStrings.Properties;
                            break;

                        case UserOptionTypes.Roles:
                            option.Checked = userOptions.Roles;
                            option.Display = GuiStrings.RoLes;
                            break;

                        // An enum member without a case here becomes null and is left out, so a
                        // new UserOptionTypes value needs a case before it appears as an option.
                        default:
                            option = null;
                            break;
                    }

                    if (option != null)
                    {
                        optionSet.Add(option);
                    }
                }
                DbObjectOptionCollection.Add(DictKey, optionSet);
            }
        }

        public override bool IsSystem
        {
            get
            {
                return false;
            }
        }

        public string Login
        {
            get
            {
                // Assumes the wrapped scripting object is a SqlUser; Documenting makes the same
                // cast.
                return (SqlObject as SqlUser).Login;
            }
        }

        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return null;
            }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder userBuilder;
            string
            objectsBlock = string.Empty,
            permsBlock,
            before = string.Empty,
            path,
            url;
            SqlUser su = SqlObject as SqlUser;
            // The template text is edited in place through Replace and the block helpers. A
            // placeholder that is never replaced stays in the page as its HTML comment; for
            // example, LOGIN stays for a database that is not live.
            userBuilder = new StringBuilder(Templates.Instance["user.htm"]);
            path = this.Path;
            url = Url;
            // The user's index entry gets child entries between AddStartChild and AddLastChild,
            // each pointing at a page anchor. A child is added only when its section is enabled,
            // in the order roles, properties, permissions, ddl, objects, dbpermissions.
            index.AddElement(Name + " user", url);
            index.AddStartChild();

            if (IsChecked(UserOptionTypes.Roles))
            {
                index.AddElement("roles", url + "#roles");
            }

            if (IsChecked(UserOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }

            if (IsChecked(UserOptionTypes.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }

            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }

            if (IsChecked(UserOptionTypes.Objects))
            {
                index.AddElement("objects", url + "#objects");
            }

            if (IsChecked(UserOptionTypes.DbPermissions))
            {
                index.AddElement("dbpermissions", url + "#dbpermissions");
            }

            index.AddLastChild();
            // Extended properties are fetched only as far as the option allows, then merged into
            // the template by HtmlHelper.
            string extProperties = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(UserOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(userBuilder, extProperties, files, true);

            string roles = String.Empty;
            // Each role becomes one table row holding a link to the role's page, resolved by name
            // among the database's Role objects.
            if (IsChecked(UserOptionTypes.Roles))
            {
                foreach (String role in Roles)
                {
                    string roleHref = HtmlHelper.MakeObjectHrefByName(role, ObjectType.Role, m_database.Objects, m_database.ObjectCollections[ObjectType.Role], ObjectName(role, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    roles += HtmlHelper.MakeRow(roleHref);
                }
            }

            int totalRows = 0;
            // Lowered with the current culture and trimmed once, then compared with owner names
            // that are lowered but not trimmed.
            string currentUserName = Name.ToLower(CultureInfo.CurrentCulture).Trim();

            if (IsChecked(UserOptionTypes.Objects))
            {
                int dbCompatLevel = (Int32)m_database.DocumentingCompatibilityLevel;

                // An exception anywhere in the scan ends it; rows collected before that point are
                // kept and still written.
                try
                {
                    foreach (IBaseCollection collection in m_database.ObjectCollections.Values)
                    {
                        foreach (SqlObject obj in collection)
                        {
                            SqlDatabaseObject dbObject = obj as SqlDatabaseObject;
                            if (dbObject == null) { continue; }

                            ISql2005SchemaScopedObject sscObj = dbObject.Obj as ISql2005SchemaScopedObject;
                            ISqlObject sqlowner = dbObject.Obj;
                            bool schemaScoped = dbCompatLevel > 80 || m_database.DocumentingCompatibilityLevel == SqlVersion.SqlAzure;

                            // At level 90, an object matches when its owning principal, or its
                            // schema's owning principal, has this user's name. At level 80 on a
                            // database that is not Azure, dbObject.Owner is compared instead. The
                            // last test, on Obj.Owner, applies at any level.
                            if ((schemaScoped && sscObj != null && sscObj.OwningPrincipal != null && sscObj.OwningPrincipal.Name.ToLower(CultureInfo.CurrentCulture) == currentUserName) ||
                                (schemaScoped && sscObj != null && sscObj.Schema != null && sscObj.Schema.OwningPrincipal != null && sscObj.Schema.OwningPrincipal.Name.ToLower(CultureInfo.CurrentCulture) == currentUserName) ||
                                (dbCompatLevel <= 80 && m_database.DocumentingCompatibilityLevel != SqlVersion.SqlAzure && dbObject.Owner != null && dbObject.Owner.ToLower(CultureInfo.CurrentCulture) == currentUserName) ||
                                (sqlowner != null && sqlowner.Owner != null && sqlowner.Owner.ToLower(CultureInfo.CurrentCulture) == currentUserName)
                                )
                            {
                                // Each owned object adds one row with its link and type text.
                                // totalRows counts these rows and later drives the empty-block
                                // choice and TOTAL_ROWS.
                                objectsBlock += HtmlHelper.MakeRow(HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner), SqlObjectUtil.GetObjectTypeString(obj.Type));
                                totalRows++;
                            }
                        }
                    }
                }
                catch { }

                // Marks the OBJECTS block as empty when no owned object was found.
                HtmlHelper.SelectBlock(userBuilder, "OBJECTS", totalRows == 0);
            }

            userBuilder.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            userBuilder.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            userBuilder.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            userBuilder.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The login link, ID and row count are filled only for a live database, since the
            // login lookup goes through the server's login collection.
            if (m_database is LiveDatabase)
            {
                string refToLoginsDocObj = HtmlHelper.MakeObjectHrefByName(su.Login, ObjectType.Login, ((LiveDatabase)m_database).Server.Objects, ((LiveDatabase)m_database).Server.ServerObjectCollections[ObjectType.Login], ObjectName(su.Login, options.DbOptions.OptionalItems.ShowDefaultOwner));
                userBuilder.Replace("<!--LOGIN-->", refToLoginsDocObj);
                userBuilder.Replace("<!--ID-->", SqlObject.Id.ToString(CultureInfo.CurrentCulture));
                userBuilder.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());
            }

            // Windows users show Windows, and all others show SQL Server.
            if (su.IsWindowsUser)
            {
                userBuilder.Replace("<!--AUTHENTICATION-->", "Windows");
            }
            else
            {
                userBuilder.Replace("<!--AUTHENTICATION-->", "SQL Server");
            }

            HtmlHelper.SelectBlock(userBuilder, "ROLES", roles.Length == 0);
            userBuilder.Replace("<!--ROLES-->", roles);
            userBuilder.Replace("<!--OBJECTS-->", objectsBlock);

            if (IsChecked(UserOptionTypes.Permissions))
            {
                // Permissions are gathered by the user's Id and rendered only when the option is
                // set. Otherwise the placeholder is left in place and the block is disabled
                // further down.
                permsBlock = HtmlHelper.GetFullUserRolePermissions(IsChecked(UserOptionTypes.Permissions), m_database.DocumentingCompatibilityLevel,
                Utilities.GetUserRolePermissions(SqlObject.Id, m_database, files, options), files, options);
                userBuilder.Replace("<!--PERMISSIONS-->", permsBlock);
            }

            HtmlHelper.SelectBlock(userBuilder, "DBPERMISSIONS", before.Length == 0);
            userBuilder.Replace("<!--DBPERMISSIONS-->", before);
            ReplaceExtTemplate(userBuilder, options, files);
            string ddl = GetObjectDdl(options);

            // DDL made only of "GO" and whitespace becomes empty after trimming, lower-casing and
            // removing every "go", so the page shows NA instead.
            if (ddl.Trim().ToLower(CultureInfo.CurrentCulture).Replace("go", string.Empty).Length == 0)
            {
                ddl = "NA";
            }

            HtmlHelper.ReplaceExtParametersTemplate(userBuilder);
            string dependencies = GetDependencies(files);
            userBuilder.Replace("<!--DEPENDENCIES-->", dependencies);
            userBuilder.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(ddl)));
            // Disabling runs after all filling, so each section is hidden by its option whatever
            // its content. OBJECTS is also hidden when empty if ShowEmptySections is off.
            // EXTENDED_PROPERTIES needs both the database-wide switch and the user option.
            HtmlHelper.DisableBlock(userBuilder, "ROLES", !IsChecked(UserOptionTypes.Roles));
            HtmlHelper.DisableBlock(userBuilder, "PROPERTIES", !IsChecked(UserOptionTypes.Properties));
            HtmlHelper.DisableBlock(userBuilder, "PERMISSIONS", !IsChecked(UserOptionTypes.Permissions));
            HtmlHelper.DisableBlock(userBuilder, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(userBuilder, "DBPERMISSIONS", !IsChecked(UserOptionTypes.DbPermissions));
            HtmlHelper.DisableBlock(userBuilder, "OBJECTS", !IsChecked(UserOptionTypes.Objects) || (!options.ShowEmptySections && totalRows == 0));
            HtmlHelper.DisableBlock(userBuilder, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(UserOptionTypes.ExtendedProperties));
            // The header and footer carry the server, the database, the object type text for this
            // user's scripting class, and the user name.
            TopBottomContent top_bottom = new TopBottomContent(Server,
                  Database,
                  SqlObjectUtil.GetObjectTypeString(SqlObjectUtil.GetObjectTypeByScriptingClass(SqlObject.ObjectClass)),
                  string.Empty,
                  Name);
            files.WriteResultFile(path, userBuilder.ToString(), top_bottom);
        }

        /// <summary>
        /// Looks up the option by enum name in the set the constructor registered under DictKey.
        /// </summary>
        private bool IsChecked(UserOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
