/*
 * Holds the database's users and drives their documentation. ReloadMetadata runs after the base
 * load and fills each user's Roles from sp_helpuser on live databases, so every user ends with a
 * role named public. Documenting then walks the analyzable users by name, writes each user's page
 * through User.Documenting, and builds the users.htm list and the table of contents. Both loops
 * check the status reporter for each user and throw UserBrokenProcessException when a stop is
 * requested. Pages grouped by file group, owner or partition scheme come back as empty strings.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class UserCollection : ScriptingBaseCollection<User>
    {
        public UserCollection(DbSnapshots.BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.DocumentingUsers);
            }
        }

        public override bool GroupedByFg
        {
            get
            {
                return false;
            }
        }

        public override bool GroupedByPs
        {
            get
            {
                return false;
            }
        }

        public override bool IsSchemaBased
        {
            get
            {
                return false;
            }
        }

        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.ReloadingUsers);
            }
        }

        public override SqlVersion StartCompatibility
        {
            get
            {
                return SqlVersion.SqlAzureV12;
            }
        }

        public override ObjectType Type
        {
            get
            {
                return ObjectType.User;
            }
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting UserCollection started.");
            string rowItems = string.Empty;
            string rowItem;
            StringBuilder instance = new StringBuilder(Templates.Instance["users.htm"]);
            // Progress is sized by analyzable users only, matching the loop below. rowIndex is
            // then reused as the count of users actually documented.
            int rowIndex = this.Cast<User>().Count(user => user.Analyzable);
            status.InitPartial(rowIndex);
            rowIndex = 0;

            // Sorted by name so the list page, the contents entries and the progress messages
            // follow the same order.
            foreach (User obj in this.Cast<User>().Where(user => user.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // Checked after each user is announced, so a stop request abandons the run before
                // that user's page is written; pages already written stay.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // Role links are joined with ", " and the trailing separator is cut off. Links for
                // db_owner and public give "db_owner, public, ", then "db_owner, public". With no
                // roles the string stays empty.
                string roleLinks = obj.Roles.Cast<string>().Aggregate(string.Empty, (current, role) => current + HtmlHelper.MakeObjectHrefByName(role, ObjectType.Role, Database.Objects, Database.ObjectCollections[ObjectType.Role], SqlDatabaseObject.ObjectName(role, options.DbOptions.OptionalItems.ShowDefaultOwner)) + ", ");
                if (roleLinks.Length > 2)
                {
                    roleLinks = roleLinks.Substring(0, roleLinks.Length - 2);
                }
                string extPropSqlObject = obj.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                string userLink = HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                string loginLink = string.Empty;
                // The login link needs the server's login collection, which only a live database
                // has; otherwise the login cell is empty.
                var database = Database as LiveDatabase;
                if (database != null)
                {
                    loginLink = HtmlHelper.MakeObjectHrefByName(obj.Login, ObjectType.Login, database.Server.Objects, database.Server.ServerObjectCollections[ObjectType.Login], SqlDatabaseObject.ObjectName(obj.Login, options.DbOptions.OptionalItems.ShowDefaultOwner));
                }
                // The same row goes into the list page and, through AddObject, into the table of
                // contents.
                rowItem = HtmlHelper.MakeRow(userLink, loginLink, extPropSqlObject, roleLinks);
                rowItems += rowItem;
                // Enter and Leave bracket the page that User.Documenting writes.
                HtmlFilesRelations.Instance.Enter();
                obj.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                toc.AddObject(obj.Name, obj.Url, string.Empty, string.Empty, string.Empty, ObjectType.User, rowItem);
                rowIndex++;
            }
            // With no documented users the USERS block is marked empty, and it is also hidden
            // unless ShowEmptySections is on.
            HtmlHelper.SelectBlock(instance, "USERS", rowIndex == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(instance, "USERS", rowIndex == 0);
            }
            instance.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            instance.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            instance.Replace("<!--ROW_LIST-->", rowItems);
            instance.Replace("<!--TOTAL_ROWS-->", rowIndex.ToString(CultureInfo.CurrentCulture));
            instance.Replace("<!--HREF_ROLES-->", HtmlHelper.MakeOptionalHref("roles.htm", "Roles", options));
            instance.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.User), string.Empty, string.Empty);
            // The Users root of the contents points at users.htm, written just below.
            toc.MakeRoot("Users", "2000Users", files.GetDbUrl("users.htm"), ObjectType.User);
            files.WriteResultFile(files.GetDbPath("users.htm"), instance.ToString(), topBottomContent);
            Logger.Info("Documenting UserCollection finished successfully.");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading UserCollection metadata started.");
            // The base load comes first so this loop sees the current set of users.
            base.ReloadMetadata(db, objects, status);
            status.InitPartial(Count);
            foreach (User user in this)
            {
                string statusMessage = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(user.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, statusMessage);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // Roles are cleared first so repeated reloads do not pile up duplicates.
                user.Roles.Clear();

                bool publicRoleDetected = false;
                try
                {
                    // Roles come from the server only for a live database; other snapshots get
                    // just public below.
                    if (Database is LiveDatabase)
                    {
                        lock (Helpers.DbMutex.Mutex)
                        {
                            // The query runs under the shared DbMutex lock. Single quotes in the
                            // user name are doubled before it goes into the N'...' literal, so a'b
                            // becomes a''b.
                            using (DataTable roles = db.ExecuteQuery(string.Format(CultureInfo.CurrentCulture, "exec sp_helpuser @name_in_db =  N'{0}'", user.Name.Replace("'", "''"))))
                            {
                                if (roles.Rows.Count != 0)
                                {
                                    foreach (DataRow row in roles.Rows)
                                    {
                                        // Each row gives one role. RoleName is read first, and
                                        // GroupName is used for that row only when reading
                                        // RoleName throws.
                                        bool roleSet = false;
                                        try
                                        {
                                            user.Roles.Add(row["RoleName"].ToString());
                                            // A public entry, compared case-insensitively, is
                                            // remembered so it is not added again below.
                                            if (row["RoleName"].ToString().ToLower(CultureInfo.CurrentCulture) == "public")
                                            {
                                                publicRoleDetected = true;
                                            }
                                            roleSet = true;
                                        }
                                        catch (Exception ee)
                                        {
                                            Logger.Exception(ee);
                                        }

                                        if (!roleSet)
                                        {
                                            user.Roles.Add(row["GroupName"].ToString());
                                            if (row["GroupName"].ToString().ToLower(CultureInfo.CurrentCulture) == "public")
                                            {
                                                publicRoleDetected = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex) 
                {
                    // A failed query is logged, and the user keeps the roles read before it, plus
                    // public.
                    Logger.Error("Loading UserCollection metadata failed:");
                    Logger.Exception(ex);
                }

                // Every user ends with a public role entry, whether or not the server listed one.
                if (!publicRoleDetected)
                {
                    user.Roles.Add("public");
                }
            }
            Logger.Info("Loading UserCollection metadata finished successfully.");
        }
    }
}
