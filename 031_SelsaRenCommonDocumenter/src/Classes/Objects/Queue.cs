/*
 * Documents one SQL Server queue as its own HTML page. The constructor registers the queue's
 * option entries (extended properties, permissions and properties) once per DictKey, seeded from
 * the QueueOptions settings. Documenting reads those entries through IsChecked to decide which
 * index entries, sections and blocks appear. It then fills Queue.htm with property rows,
 * dependencies, DDL and permissions before writing the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class Queue : SqlDatabaseObject
    {
        public override PermissionObjectSet PermissionSet => PermissionObjectSet.SetCheck(true, true, true, false, false, false, false, false, true, true, false, true, false);

        public Queue(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // Options are registered only the first time this DictKey is seen. Later queues reuse
            // the stored list, so changes to QueueOptions after that are not picked up here.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> list = new List<DbObjectOption>();
                DumpQueueOptions queueOptions = m_database.CommonOptions.DbOptions.QueueOptions;
                DbObjectOption item;
                // Only the three handled enum values produce an entry. Any other value is turned
                // into null by the default case and dropped.
                foreach (QueueOptionTypes value in Enum.GetValues(typeof(QueueOptionTypes)))
                {
                    // Checked starts as true, but every kept case overwrites it with the matching
                    // QueueOptions flag.
                    item = new DbObjectOption
                    {
                        Name = value.ToString(),
                        Checked = true
                    };
                    switch (value)
                    {
                        case QueueOptionTypes.ExtendedProperties:
                            item.Checked = queueOptions.ExtendedProperties;
                            item.Display = GuiStrings.ExtendedProperties;
                            break;
                        case QueueOptionTypes.Permissions:
                            item.Checked = queueOptions.Permissions;
                            item.Display = GuiStrings.PerMissions;
                            break;
                        case QueueOptionTypes.Properties:
                            item.Checked = queueOptions.Properties;
                            item.Display = GuiStrings.Properties;
                            break;
                        default:
                            item = null;
                            break;
                    }

                    if (item != null)
                    {
                        list.Add(item);
                    }
                }

                DbObjectOptionCollection.Add(DictKey, list);
            }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            string dependencies;
            Sql2005Queue queue = Obj as Sql2005Queue;
            StringBuilder stringBuilder = new StringBuilder(Templates.Instance["Queue.htm"]);
            stringBuilder.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            stringBuilder.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            stringBuilder.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            stringBuilder.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            string links = Url;
            string path = Path;
            string extPropSqlObject = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(QueueOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(stringBuilder, extPropSqlObject, files, true);
            // Adds a parent index entry for the queue and one child per enabled section. Each
            // child's anchor must match a section anchor in the template.
            index.AddElement(Name + " queue", links);
            index.AddStartChild();
            if (IsChecked(QueueOptionTypes.Properties))
            {
                index.AddElement("properties", links + "#properties");
            }

            // The dependencies entry depends on the global performance-intensive option, not on a
            // queue option. The DEPENDENCIES block itself is not disabled below.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", links + "#dependencies");
            }

            if (IsChecked(QueueOptionTypes.Permissions))
            {
                index.AddElement("permissions", links + "#permissions");
            }

            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", links + "#ddl");
            }

            index.AddLastChild();
            StringBuilder propertyRows = new StringBuilder();
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Name&nbsp;", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Creation&nbsp;date&nbsp;", DocAppOptions.Instance.FormatDate(queue.CreateDate)));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Schema&nbsp;", HtmlHelper.MakeObjectHrefByScriptingObject(queue.Schema, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner)));
            string ownerName = string.Empty;
            // The owner is the owning principal's name when one is set, otherwise the schema's
            // owner. It is empty when neither is available.
            ownerName = ((queue.OwningPrincipal == null) ? ((queue.Schema == null) ? string.Empty : queue.Schema.Owner) : queue.OwningPrincipal.Name);
            string ownerLink = HtmlHelper.MakeObjectHrefByName(ownerName, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], SqlDatabaseObject.ObjectName(ownerName, options.DbOptions.OptionalItems.ShowDefaultOwner));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Owner&nbsp;", ownerLink));
            propertyRows.Append(HtmlHelper.MakeBoolRow2Left("Status&nbsp;", queue.IsReceiveEnabled, true));
            propertyRows.Append(HtmlHelper.MakeBoolRow2Left("Retention&nbsp;", queue.IsRetentionEnabled, true));
            propertyRows.Append(HtmlHelper.MakeBoolRow2Left("Activation&nbsp;", queue.IsActivationEnabled, true));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Procedure&nbsp;", queue.ActivationProcedure));
            // The Execute as link is filled only when an activation procedure name is present;
            // otherwise the row stays empty.
            string executeAsLink = ((queue.ActivationProcedure.Trim().Length > 0) ? HtmlHelper.MakeObjectHrefByScriptingObject(queue.ExecuteAsPrincipal, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner) : string.Empty);
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Execute&nbsp;as&nbsp;", executeAsLink));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;Max&nbsp;queue&nbsp;readers&nbsp;", queue.MaxReaders.ToString(CultureInfo.CurrentCulture)));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;File&nbsp;group&nbsp;", (queue.FileGroup == null) ? string.Empty : queue.FileGroup.Name));
            propertyRows.Append(HtmlHelper.MakeRow("&nbsp;ID&nbsp;", queue.Id.ToString(CultureInfo.CurrentCulture)));
            stringBuilder.Replace("<!--PROPERTIESDATA-->", propertyRows.ToString());
            dependencies = GetDependencies(files);
            stringBuilder.Replace("<!--DEPENDENCIES-->", dependencies);
            ReplaceExtTemplate(stringBuilder, options, files);
            stringBuilder.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));
            string permissions = GetFullObjectPermissions(IsChecked(QueueOptionTypes.Permissions), files, options);
            stringBuilder.Replace("<!--PERMISSIONS-->", permissions);
            HtmlHelper.ReplaceExtParametersTemplate(stringBuilder);
            // Blocks are disabled only after all placeholders are replaced. CUSTOM_TAGS is always
            // hidden for queues.
            HtmlHelper.DisableBlock(stringBuilder, "PROPERTIES", !IsChecked(QueueOptionTypes.Properties));
            HtmlHelper.DisableBlock(stringBuilder, "PERMISSIONS", !IsChecked(QueueOptionTypes.Permissions));
            HtmlHelper.DisableBlock(stringBuilder, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(stringBuilder, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(QueueOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(stringBuilder, "CUSTOM_TAGS", disable: true);
            files.WriteResultFile(path, stringBuilder.ToString(), new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name));
        }

        /// <summary>
        /// Looks up the option by its enum name under this queue's DictKey, matching the names the
        /// constructor registered.
        /// </summary>
        private bool IsChecked(QueueOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
