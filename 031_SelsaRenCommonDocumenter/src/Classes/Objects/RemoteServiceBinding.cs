/*
 * Represents one remote service binding and writes its HTML documentation page. The constructor
 * registers, once per DictKey, the list of selectable sections in the shared
 * DbObjectOptionCollection: extended properties, permissions and properties, seeded from the
 * database's dump options. IsChecked later reads those flags back by name. Documenting fills
 * RemoteServiceBinding.htm with a properties table, dependencies, DDL and permissions. It also
 * adds index entries for the enabled sections, disables the blocks that are turned off, and writes
 * the page to the object's Path.
 */
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Sql remote service binding.
    /// </summary>
	public class RemoteServiceBinding : SqlDatabaseObject
    {
		#region Constructors
        /// <summary>
        /// Creates a RemoteServiceBinding object
        /// </summary>
        /// <param name="database">Database the RemoteServiceBinding resides in</param>
        /// <param name="obj">Scripting RemoteServiceBinding</param>
        public RemoteServiceBinding(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The option list is shared per DictKey, so only the first instance builds it and
            // later instances reuse the stored list.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> ddl = new List<DbObjectOption>();

                DumpRemoteServiceBindingOptions dumpRemoteServiceBindingOptions =
                    m_database.CommonOptions.DbOptions.RemoteServiceBindingOptions;

                DbObjectOption option;
                // Every enum value starts with Checked true, which each case then overwrites from
                // the dump options. Values with no case are dropped, so a new enum member needs a
                // case here to get a section flag.
                foreach (RemoteServiceBindingOptionTypes item in Enum.GetValues(typeof(RemoteServiceBindingOptionTypes)))
                {
                    option = new DbObjectOption {Name = item.ToString(), Checked = true};

                    switch (item)
                    {
                        case RemoteServiceBindingOptionTypes.ExtendedProperties:
                            option.Checked = dumpRemoteServiceBindingOptions.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;

                        case RemoteServiceBindingOptionTypes.Permissions:
                            option.Checked = dumpRemoteServiceBindingOptions.Permissions;
                            option.Display = GuiStrings.PerMissions;
                            break;

                        case RemoteServiceBindingOptionTypes.Properties:
                            option.Checked = dumpRemoteServiceBindingOptions.Properties;
                            option.Display = GuiStrings.Properties;
                            break;

                        default:
                            // Null marks the value to be skipped when the list is filled below.
                            option = null;
                            break;
                    }

                    if (option != null)
                    {
    					ddl.Add(option);
                    }
                }

                DbObjectOptionCollection.Add(DictKey, ddl);
            }
        }
		#endregion

        #region Protected overrides
        /// <summary>
        /// Permission set for this collection.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return
                    PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, false, true, true, false, false,
                                                 false);
            }
        }
        #endregion

	    #region Public overrides
        /// <summary>
        /// Dump object to new file.
        /// </summary>
        /// <param name="options">Documenter options</param>
        /// <param name="files">Documenter files.</param>
        /// <param name="index">Index.</param>
        /// <param name="glossary">Glossary object.</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder template;
            String dependencies, url, path, statusExtProp;

            // Precondition: Obj must be a Sql2005RemoteServiceBinding; otherwise remoteService is
            // null and the first member access below throws.
            Sql2005RemoteServiceBinding remoteService = Obj as Sql2005RemoteServiceBinding;

            template = new StringBuilder(Templates.Instance["RemoteServiceBinding.htm"]);

            // main
            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            // header
            template.Replace("<!--NAME-->", Name);
            template.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            url = Url;
            path = Path;

            statusExtProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(RemoteServiceBindingOptionTypes.ExtendedProperties));

            HtmlHelper.PrepareMainExtPropertyString(template, statusExtProp, files, true);

            // ---------------------------------------
            //       Populate index
            // ---------------------------------------
            index.AddElement(remoteService.Name + " remote service binding", url);
            // AddStartChild and AddLastChild bracket the section entries that follow the binding's
            // own entry. The properties, permissions and ddl entries use the same conditions that
            // disable those blocks further down.
            index.AddStartChild();

            if (IsChecked(RemoteServiceBindingOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }

            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }

            if (IsChecked(RemoteServiceBindingOptionTypes.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }

            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }

            index.AddLastChild();

            // ---------------------------------------
            //            General
            // ---------------------------------------

            StringBuilder data = new StringBuilder();
            // Rows are built in a fixed order (name, optional owner, remote service, user,
            // anonymous flag, id) and are inserted even when the properties block is later
            // disabled.
            data.Append(HtmlHelper.MakeRow("&nbsp;Name&nbsp;", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));

            // Owner
            if (remoteService.OwningPrincipal != null)
            {
                // When OwningPrincipal is null the owner row is left out entirely rather than
                // shown empty.
                data.Append(HtmlHelper.MakeRow("&nbsp;Owner&nbsp;", HtmlHelper.MakeObjectHrefByScriptingObject(
                    remoteService.OwningPrincipal, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner)));
            }

            // Remote service
            data.Append(HtmlHelper.MakeRow("&nbsp;Remote&nbsp;service&nbsp;", remoteService.RemoteServiceName));

            // User
            string userName = remoteService.RemotePrincipal != null && !String.IsNullOrEmpty(remoteService.RemotePrincipal.Name) ?
                ObjectName(remoteService.RemotePrincipal.Name, options.DbOptions.OptionalItems.ShowDefaultOwner) : String.Empty;
            // userName is empty when there is no remote principal or its name is empty, so the
            // User row is always present but may be blank.
            data.Append(HtmlHelper.MakeRow("&nbsp;User&nbsp;", userName));

            // Is anonymous on?
            data.Append(HtmlHelper.MakeBoolRow2Left("Anonymous", remoteService.IsAnonymousOn, true));

            // Id
            data.Append(HtmlHelper.MakeRow("&nbsp;ID&nbsp;", (remoteService.Id.ToString(CultureInfo.CurrentCulture))));

            template.Replace("<!--PROPERTIESDATA-->", data.ToString());

            // ---------------------------------------
            //            Dependencies
            // ---------------------------------------
            dependencies = GetDependencies(files);
            // Dependencies are computed and inserted whatever the
            // PerformanceIntensive.Dependencies setting, which controls only the index entry.
            template.Replace("<!--DEPENDENCIES-->", dependencies);

            ReplaceExtTemplate(template, options, files);

            // DDL is generated and color-coded even when the DDL block is disabled below.
            template.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(this.GetObjectDdl(options))));

            string permissions = GetFullObjectPermissions(IsChecked(RemoteServiceBindingOptionTypes.Permissions), files, options);

            template.Replace("<!--PERMISSIONS-->", permissions);

            //extended parameters
            HtmlHelper.ReplaceExtParametersTemplate(template);

            // Blocks are disabled only after every placeholder is filled. Extended properties need
            // both the global ExtProperties option and this object's section flag, and CUSTOM_TAGS
            // is disabled in every case.
            HtmlHelper.DisableBlock(template, "PROPERTIES", !IsChecked(RemoteServiceBindingOptionTypes.Properties));
            HtmlHelper.DisableBlock(template, "PERMISSIONS", !IsChecked(RemoteServiceBindingOptionTypes.Permissions));
            HtmlHelper.DisableBlock(template, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(template, "EXTENDED_PROPERTIES", (!options.DbOptions.ExtProperties ||
                                                                               !IsChecked(RemoteServiceBindingOptionTypes.ExtendedProperties)));
            HtmlHelper.DisableBlock(template, "CUSTOM_TAGS", true);

            // Unlike the collection page, the last field carries this binding's Name.
            TopBottomContent topBottomContent = new TopBottomContent(Server, Database,
                SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name);
            // path was read from Path before the sections were built; the finished page is written
            // there.
            files.WriteResultFile(path, template.ToString(), topBottomContent);
        }
	    #endregion
	    #region Private methods
	    /// <summary>
	    /// Looks up the flag by the enum member's name under this object's DictKey, matching the
	    /// item.ToString() names the constructor registered.
	    /// </summary>
	    private bool IsChecked(RemoteServiceBindingOptionTypes option)
	    {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
	    }
	    #endregion
    }
}
