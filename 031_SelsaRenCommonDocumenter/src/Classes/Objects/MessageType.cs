/*
 * Documents a database message type object. The constructor registers, once per DictKey, a shared
 * list of three display options (properties, permissions, extended properties) whose checked state
 * comes from the database's MessageTypeOptions. IsChecked reads those stored options, and
 * Documenting uses them together with the global performance settings to decide which index
 * entries and page blocks appear. Documenting fills the MessageType.htm template with the name, a
 * properties table, dependencies, DDL and permissions, then disables the unwanted blocks and
 * writes the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Class that represents message type object
    /// </summary>
    public class MessageType : SqlDatabaseObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MessageType(BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj) : base(database, obj)
        {
            // Options are stored per DictKey in a shared collection, so only the first instance
            // with a given key builds the list and later instances reuse it.
            if (!DbObjectOptionCollection.Contains(this.DictKey))
            {
                List<DbObjectOption> list = new List<DbObjectOption>();
                DumpMessageTypeOptions messageTypeOptions = m_database.CommonOptions.DbOptions.MessageTypeOptions;
                // Every enum value is visited; values without a case below become null and are
                // skipped, so the list holds at most the three handled options.
                foreach (MessageTypeOptionTypes types in Enum.GetValues(typeof(MessageTypeOptionTypes)))
                {
                    // Checked starts as true, but each kept case overwrites it from the database
                    // options.
                    DbObjectOption option = new DbObjectOption
                    {
                        Name = types.ToString(),
                        Checked = true
                    };
                    switch (types)
                    {
                        case MessageTypeOptionTypes.Properties:
                            option.Checked = messageTypeOptions.Properties;
                            option.Display = GuiStrings.Properties;
                            break;

                        case MessageTypeOptionTypes.Permissions:
                            option.Checked = messageTypeOptions.Permissions;
                            option.Display = GuiStrings.PerMissions;
                            break;

                        case MessageTypeOptionTypes.ExtendedProperties:
                            option.Checked = messageTypeOptions.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;

                        default:
                            option = null;
                            break;
                    }
                    if (option != null)
                    {
                        list.Add(option);
                    }
                }
                DbObjectOptionCollection.Add(this.DictKey, list);
            }
        }

        /// <summary>
        /// Returns permission set
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get { return PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, true, true, true, false, false, false); }
        }

        /// <summary>
        /// Documenting
        /// </summary>
        ///<param name="options">Main options object</param>
        ///<param name="files">Writer for result files</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            string rowParams;
            string formattedDefinition;
            string path;
            string url;
            string dependencies;
            string permissions;
            // Obj is cast with as, and its members such as ValidationText and Id are read below
            // without a null check, so Obj is expected to be a Sql2005MessageType.
            Sql2005MessageType messageType = this.Obj as Sql2005MessageType;
            StringBuilder sb = new StringBuilder(Templates.Instance["MessageType.htm"]);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            url = Url;
            path = Path;
            // The extended property row is fetched with the option's checked flag and then placed
            // into the template's main extended property slot.
            rowParams = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(MessageTypeOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(sb, rowParams, files, true);
            // A parent entry named after the message type gets child anchors only for sections
            // that will be shown; for example, with Properties checked and DDL enabled the
            // children are url#properties and url#ddl.
            index.AddElement(Name + " message type", url);
            index.AddStartChild();
            if (IsChecked(MessageTypeOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            // Dependencies and DDL follow the global performance settings rather than the
            // per-object options.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }
            if (IsChecked(MessageTypeOptionTypes.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            index.AddLastChild();
            StringBuilder rows = new StringBuilder();
            rows.Append(HtmlHelper.MakeRow(new string[] {
                "&nbsp;Name&nbsp;", this.Name }));
            rows.Append(HtmlHelper.MakeRow(new string[] {
                "&nbsp;Validation&nbsp;", messageType.ValidationText }));
            rows.Append(HtmlHelper.MakeRow(new string[] {
                "&nbsp;Xml&nbsp;schema&nbsp;collection&nbsp;", HtmlHelper.MakeObjectHrefByScriptingObject(messageType.XmlSchemaCollection, this.m_database, options.DbOptions.OptionalItems.ShowDefaultOwner) }));
            // The owner row appears only when an owning principal exists, while the other rows are
            // always written.
            if (messageType.OwningPrincipal != null)
            {
                rows.Append(HtmlHelper.MakeRow(new string[] {
                    "&nbsp;Owner&nbsp;", HtmlHelper.MakeObjectHrefByScriptingObject(messageType.OwningPrincipal, this.m_database, options.DbOptions.OptionalItems.ShowDefaultOwner) }));
            }
            rows.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;ID&nbsp;", messageType.Id.ToString(CultureInfo.CurrentCulture) }));
            sb.Replace("<!--PROPERTIESDATA-->", rows.ToString());
            dependencies = this.GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", dependencies);
            this.ReplaceExtTemplate(sb, options, files);
            formattedDefinition = this.GetObjectDdl(options);
            // An empty DDL becomes "NA" so the DDL block still shows text after T-SQL coloring.
            if (formattedDefinition.Length == 0)
            {
                formattedDefinition = "NA";
            }
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(formattedDefinition)));
            permissions = this.GetFullObjectPermissions(IsChecked(MessageTypeOptionTypes.Permissions), files, options);
            sb.Replace("<!--PERMISSIONS-->", permissions);
            // Blocks are disabled only after all placeholders are replaced, so the switches apply
            // to the finished content.
            HtmlHelper.ReplaceExtParametersTemplate(sb);
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(MessageTypeOptionTypes.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(MessageTypeOptionTypes.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            // Extended properties show only when both the global ExtProperties setting and this
            // object's option are on.
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", (!options.DbOptions.ExtProperties || !IsChecked(MessageTypeOptionTypes.ExtendedProperties)));
            // The custom tags block is always disabled for message types.
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);
            // The page is written to the Path captured earlier, with header and footer content
            // built from server, database, type label and name.
            files.WriteResultFile(path, sb.ToString(), new TopBottomContent(this.Server, this.Database, SqlObjectUtil.GetObjectTypeString(this.Type), string.Empty, this.Name));
        }

        /// <summary>
        /// Looks up the checked state stored by the constructor under this object's DictKey, using
        /// the enum value's name as the option name.
        /// </summary>
        private bool IsChecked(MessageTypeOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
