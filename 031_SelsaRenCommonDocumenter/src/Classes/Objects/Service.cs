/*
 * Represents one database service and writes its HTML page. The first Service built for a given
 * dictionary key seeds a shared option list from the database's service options. IsChecked later
 * reads those flags back by option name to decide which index entries and page blocks appear.
 * Documenting fills the Service.htm template with properties, contracts, dependencies, DDL,
 * permissions and extended properties, then writes the page to Path.
 */
using System.Text;
using System.Globalization;
using System.Collections.Generic;

using ADS=SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Proxy class for database service.
    /// </summary>
    public class Service : SqlDatabaseObject
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="database">Instance object handling the property.</param>
        /// <param name="obj">Scripting object of the service.</param>
        public Service(BaseDocDatabase database, Scripting.SqlObject obj) : base(database, obj)
        {
            // The option list is shared under DictKey, so only the first Service built for that
            // key creates it; later instances reuse it unchanged.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                var list = new List<DbObjectOption>();
                DumpServiceOptions opt = m_database.CommonOptions.DbOptions.ServiceOptions;
                // Every enum value is visited: the three known ones take their checked state and
                // display text from the database's ServiceOptions, and any other value is dropped
                // by setting the option to null.
                foreach (ADS.ServiceOptionTypes type in System.Enum.GetValues(typeof (ADS.ServiceOptionTypes)))
                {
                    // Name holds the enum name so IsChecked can find the option through
                    // option.ToString(); the initial Checked value of true is replaced in each
                    // matched case.
                    DbObjectOption option = new DbObjectOption
                                                {
                                                    Name  = type.ToString(),
                                                    Checked = true
                                                };
                    switch (type)
                    {
                        case ADS.ServiceOptionTypes.ExtendedProperties:
                            option.Checked = opt.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;
                        case ADS.ServiceOptionTypes.Permissions:
                            option.Checked = opt.Permissions;
                            option.Display = GuiStrings.PerMissions;
                            break;
                        case ADS.ServiceOptionTypes.Properties:
                            option.Checked = opt.Properties;
                            option.Display = GuiStrings.Properties;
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

                DbObjectOptionCollection.Add(DictKey, list);
            }
        }

        /// <summary>
        /// Get permission set.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            // The same fixed flag set is returned for every service.
            get { return PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, false, true, true, false, false, true); }
        }
        /// <summary>
        /// Documenting database services.
        /// </summary>
        /// <param name="options">DocOptions object.</param>
        /// <param name="files">DocFiles object.</param>
        /// <param name="index">ChmIndex object.</param>
        /// <param name="glossary">Glossary object.</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            var sb = new StringBuilder(Templates.Instance["Service.htm"]);

            // The extended-property text is requested using the ExtendedProperties option flag,
            // and the helper then places it into the template.
            string columnExtProp = GetExtPropSqlObject(options.DbOptions.ExtPropName,
                                                           IsChecked(ADS.ServiceOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(sb, columnExtProp, files, true);

            string refUrl = Url;
            index.AddElement(Name + " service", refUrl);
            index.AddStartChild();
            // Index children are added only for sections that will be shown: properties and
            // permissions follow the object options, while dependencies and DDL follow the
            // performance-intensive settings.
            if (IsChecked(ADS.ServiceOptionTypes.Properties))
            {
                index.AddElement("properties", refUrl + "#properties");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", refUrl + "#dependencies");
            }
            if (IsChecked(ADS.ServiceOptionTypes.Permissions))
            {
                index.AddElement("permissions", refUrl + "#permissions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", refUrl + "#ddl");
            }

            sb.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
           
            index.AddLastChild();

            
            // The property and contract sections below read service details from the scripting
            // object viewed as Sql2005Service.
            var srv = Obj as Sql2005Service;
            StringBuilder props = new StringBuilder();

            string val;
            string row = "";
            // The property rows are Name, then Owner only when an owning principal exists, then
            // Queue linked to its queue page, then the numeric ID.
            row += HtmlHelper.MakeRow(new[] { "&nbsp;Name&nbsp;", Name });
            props.Append(row);
            if (srv.OwningPrincipal != null)
            {
                val = HtmlHelper.MakeObjectHrefByScriptingObject(srv.OwningPrincipal, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner);
                row = "";
                row += HtmlHelper.MakeRow(new[] { "&nbsp;Owner&nbsp;", val });
                props.Append(row);
            }
            val = HtmlHelper.MakeObjectHrefByName(srv.QueueName, ObjectType.Queue, m_database.Objects, m_database.ObjectCollections[ObjectType.Queue], ObjectName(srv.QueueName, options.DbOptions.OptionalItems.ShowDefaultOwner));
            row = "";
            row += HtmlHelper.MakeRow(new[] { "&nbsp;Queue&nbsp;", val });
            props.Append(row);
            row = "";
            row += HtmlHelper.MakeRow(new[] { "&nbsp;ID&nbsp;", srv.Id.ToString(CultureInfo.CurrentCulture) });
            props.Append(row);

            sb.Replace("<!--PROPERTIESDATA-->", props.ToString());

            // props is reused for the contract rows, so later checks of props.Length count
            // contracts only.
            props = new StringBuilder();
            // Each contract becomes a row that links to its contract page by name.
            foreach (Sql2005ContractInService c in srv.Contracts)
            {
                val = HtmlHelper.MakeObjectHrefByName(c.ContractName, ObjectType.Contract, m_database.Objects, m_database.ObjectCollections[ObjectType.Contract], ObjectName(c.ContractName, options.DbOptions.OptionalItems.ShowDefaultOwner));
                row = "";
                row += HtmlHelper.MakeRow(new[] { val });
                props.Append(row);
            }
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--CONTRACTS-->", props.ToString());
            // CONTRACTS is selected by whether any contract row was produced; with
            // ShowEmptySections off, it is disabled further down when empty.
            HtmlHelper.SelectBlock(sb, "CONTRACTS", (props.Length == 0));

            string dependency = GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", dependency);
            
            ReplaceExtTemplate(sb, options, files);

            // The object's DDL is colour-coded as T-SQL before being wrapped into the DDL block.
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            string permissions = GetFullObjectPermissions(IsChecked(ServiceOptionTypes.Permissions), files, options);
            sb.Replace("<!--PERMISSIONS-->", permissions);

            HtmlHelper.ReplaceExtParametersTemplate(sb);

            // Blocks are disabled only after all placeholders are filled. CUSTOM_TAGS is always
            // disabled, and EXTENDED_PROPERTIES is shown only when both the global ExtProperties
            // setting and the service option are on.
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(ServiceOptionTypes.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(ServiceOptionTypes.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(ServiceOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);
            HtmlHelper.DisableBlock(sb, "CONTRACTS", (!options.ShowEmptySections && props.Length == 0));

            // The header and footer carry the server and database names, the object type text and
            // the service name.
            TopBottomContent content = new TopBottomContent(
                m_database.DatabaseInfo.ServerName,
                m_database.DatabaseInfo.DatabaseName,
                SqlObjectUtil.GetObjectTypeString(Type),
                string.Empty,
                Name);
            files.WriteResultFile(Path, sb.ToString(), content);
        }
        /// <summary>
        /// Looks up the option by DictKey and the enum's name, which matches the Name given to each
        /// option in the constructor.
        /// </summary>
        private bool IsChecked(ServiceOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
