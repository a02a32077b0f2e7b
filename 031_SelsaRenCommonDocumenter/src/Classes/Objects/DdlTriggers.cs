/*
 * Documents SQL DDL triggers: DdlTrigger writes one page per trigger, and DdlTriggerCollection
 * writes the list page that links to them. The collection walks the analyzable triggers by name,
 * builds a row for each, calls the trigger's Documenting and adds a TOC entry with no owner, since
 * these triggers are not schema based. Sections on each trigger page are switched by global
 * performance options and by per-object options. Those per-object options are registered in a
 * shared static collection under DictKey by the first DdlTrigger constructed. No per-owner, file
 * group or partition scheme page is produced.
 */
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects
{

    /// <summary>
    /// SQL DDL trigger documenting class
    /// </summary>
    public class DdlTrigger : SqlDatabaseObject
    {
        #region Constructor

        /// <summary>
        /// The option list is built only when DictKey is not yet registered, so Checked values come
        /// from DdlTriggerOptions at the first construction and later instances reuse that list.
        /// </summary>
        public DdlTrigger(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // Init options in static collection
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> list = new List<DbObjectOption>();
                DumpDdlTriggerOptions options = m_database.CommonOptions.DbOptions.DdlTriggerOptions;
                // Only ExtendedProperties, OptionsSection and Properties get an entry; any other
                // enum value falls to default, becomes null and is skipped.
                foreach (DdlTriggerOptionTypes type in Enum.GetValues(typeof(DdlTriggerOptionTypes)))
                {
                    // Name is the enum name as a string, which is exactly what IsChecked looks up
                    // later.
                    DbObjectOption dboption = new DbObjectOption { Name = type.ToString(), Checked = true };
                    switch (type)
                    {
                        case DdlTriggerOptionTypes.ExtendedProperties:
                            dboption.Checked = options.ExtendedProperties;
                            dboption.Display = Properties.GuiStrings.ExtendedProperties;
                            break;
                        case DdlTriggerOptionTypes.OptionsSection:
                            dboption.Checked = options.OptionsSection;
                            dboption.Display = Properties.GuiStrings.OpTionsSection;
                            break;
                        case DdlTriggerOptionTypes.Properties:
                            dboption.Checked = options.Properties;
                            dboption.Display = Properties.GuiStrings.Properties;
                            break;
                        default:
                            dboption = null;
                            break;
                    }
                    if (dboption != null)
                    {
                        list.Add(dboption);
                    }
                }

                DbObjectOptionCollection.Add(DictKey, list);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// DDL triggers expose no permission set.
        /// </summary>
        public override PermissionObjectSet PermissionSet => null;

        #endregion

        #region Methods

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder ddltemplate;
            string filepath, link;
            bool isEncrypted;
            string triggerExtraPropertyString;
            // Trigger settings such as quoted identifier, ANSI nulls, id and disabled state are
            // read from this cast of Obj.
            Sql2005DDLTrigger sqlTrigger = Obj as Sql2005DDLTrigger;

            ddltemplate = new StringBuilder(Templates.Instance["DDLTrigger.htm"]);

            // URL
            link = Url;

            filepath = Path;

            // Add Extra Properties row and extra tabs
            triggerExtraPropertyString = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(DdlTriggerOptionTypes.ExtendedProperties));

            //New HTML part when Ext Property is instered or not
            HtmlHelper.PrepareMainExtPropertyString(ddltemplate, triggerExtraPropertyString, files, true);

            // Index entries: the trigger name, then child anchors only for sections that will be
            // visible, bracketed by AddStartChild and AddLastChild.
            index.AddElement(Name + " ddl trigger", link);
            index.AddStartChild();
            if (IsChecked(DdlTriggerOptionTypes.Properties))
            {
                index.AddElement("properties", link + "#properties");
            }
            // Dependencies and DDL follow global performance switches, while properties and
            // options follow the per-object options.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", link + "#dependencies");
            }
            if (IsChecked(DdlTriggerOptionTypes.OptionsSection))
            {
                index.AddElement("options", link + "#options");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", link + "#ddl");
            }
            index.AddLastChild();

            ReplaceExtTemplate(ddltemplate, options, files);

            ddltemplate.Replace(Constants.HTML_IMAGE_DIR32, HtmlHelper.GetImageDir32(options));
            ddltemplate.Replace(Constants.HTML_IMAGE_DIR, HtmlHelper.GetImageDir(options));

            ddltemplate.Replace(Constants.HTML_NAME, Name);
            ddltemplate.Replace(Constants.HTML_NAMEHEADER,
                GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            ddltemplate.Replace(Constants.HTML_QUOTED_IDENTIFIER, sqlTrigger.IsQuotedIdentifierOn ? "ON" : "OFF");
            ddltemplate.Replace(Constants.HTML_ANSI_NULLS, sqlTrigger.IsAnsiNullsOn ? "ON" : "OFF");

            ddltemplate.Replace(Constants.HTML_ID, sqlTrigger.Id.ToString(CultureInfo.CurrentCulture));
            ddltemplate.Replace(Constants.HTML_IS_DISABLED,
                HtmlHelper.MakeBoolImageRowLeft(sqlTrigger.IsDisabled));

            //CLR
            ISql2005AssemblyModule clrTrigger = SqlObject as ISql2005AssemblyModule;
            // A trigger that implements ISql2005AssemblyModule is documented as CLR and anything
            // else as Transact SQL; the CLR block is selected on that result.
            HtmlHelper.SelectBlock(ddltemplate, "CLR", clrTrigger == null);
            if (clrTrigger == null)
            {
                //T-SQL
                isEncrypted = false;
                // Encryption is reported as true only when the object exposes a commented body
                // that says so; without a body it is shown as not encrypted.
                if (SqlObject is ISqlCommentedObject su)
                {
                    if (su.Body != null)
                    {
                        isEncrypted = su.Body.IsEncrypted;
                    }
                }

                ddltemplate.Replace(Constants.HTML_IS_ENCRYPTED,
                        HtmlHelper.MakeBoolImageRowLeft(isEncrypted));

                ddltemplate.Replace(Constants.HTML_IMP_TYPE, "Transact SQL");
            }
            else
            {
                // If the assembly object was resolved, the row links to it; otherwise only the
                // assembly name is shown.
                string assemblyRow = ((clrTrigger.Assembly == null)
                    ? clrTrigger.AssemblyName
                    : HtmlHelper.MakeObjectHrefByScriptingObject(clrTrigger.Assembly,
                        m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));
                ddltemplate.Replace(Constants.HTML_ASSEMBLY, assemblyRow);
                ddltemplate.Replace(Constants.HTML_ASSEMBLY_CLASS, clrTrigger.AssemblyClass);
                ddltemplate.Replace(Constants.HTML_ASSEMBLY_METHOD, clrTrigger.AssemblyMethod);

                ddltemplate.Replace(Constants.HTML_IMP_TYPE, "CLR");

                // CLR triggers have no options section, and the later OPTIONS call can only leave
                // it disabled.
                HtmlHelper.DisableBlock(ddltemplate, "OPTIONS", true);

            }

            // DDL text is generated and colour-coded regardless of the Ddl switch; the DDL block
            // is hidden below when that switch is off.
            ddltemplate.Replace(Constants.HTML_DDL,
                HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            //DEPENDENCIES BLOCK
            string dependencyElements = GetDependencies(files);

            ddltemplate.Replace(Constants.HTML_DEPENDENCIES, dependencyElements);

            HtmlHelper.ReplaceExtParametersTemplate(ddltemplate);

            // Section visibility is applied after all placeholders are replaced. Extended
            // properties need both the global switch and the per-object option, and custom tags
            // are always hidden.
            HtmlHelper.DisableBlock(ddltemplate, "DEPENDENCIES", !options.DbOptions.PerformanceIntensive.Dependencies);
            HtmlHelper.DisableBlock(ddltemplate, "PROPERTIES", !IsChecked(DdlTriggerOptionTypes.Properties));
            HtmlHelper.DisableBlock(ddltemplate, "OPTIONS", !IsChecked(DdlTriggerOptionTypes.OptionsSection));
            HtmlHelper.DisableBlock(ddltemplate, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(ddltemplate, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties ||
                !IsChecked(DdlTriggerOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(ddltemplate, "CUSTOM_TAGS", true);

            files.WriteResultFile(filepath, ddltemplate.ToString(),
                new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }

        /// <summary>
        /// Looks up an option by DictKey and by the enum name used as the option name in the
        /// constructor.
        /// </summary>
        private bool IsChecked(DdlTriggerOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
        #endregion
    }

    /// <summary>
    /// DdlTriggerCollection class
    /// </summary>
    /// 
    public class DdlTriggerCollection : ScriptingBaseCollection<DdlTrigger>
    {
        #region Constructor

        public DdlTriggerCollection(BaseDocDatabase db)
            : base(db)
        {
        }


        #endregion

        #region Properties

        public override string DocumentingString { get { return DocCommon.UpdateStrings(Properties.strings.DocumentingDDLTriggers) ; } }
        public override bool GroupedByFg { get { return false; } }
        public override bool GroupedByPs { get { return false; } }
        public override string ReloadingString { get { return DocCommon.UpdateStrings(Properties.strings.ReloadingDDLTriggers); } }
        public override SqlVersion StartCompatibility { get { return SqlVersion.SqlAzureV12; } }
        public override ObjectType Type { get { return ObjectType.DDLTrigger; } }
        /// <summary>
        /// Not schema based, which matches the empty owner passed to the TOC in Documenting.
        /// </summary>
        public override bool IsSchemaBased => false;
        #endregion

        #region Methods

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting DdlTriggerCollection started.");

            int nDdlTriggers = 0;
            string output = string.Empty;
            string hrefrow, extendedProperties;

            // Counts with the same Analyzable filter the loop uses, so the progress total matches
            // the NextPartial calls.
            var nAnalyzableDdlTriggers = this.Cast<DdlTrigger>().Count(trigger => trigger.Analyzable);
            status.InitPartial(nAnalyzableDdlTriggers);

            StringBuilder dblistfile = new StringBuilder(Templates.Instance["DDLTriggers.htm"]);

            // Triggers are ordered by name only, as they have no owner.
            foreach (DdlTrigger trig in this.Cast<DdlTrigger>().Where(trigger => trigger.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(trig.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                extendedProperties = trig.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                hrefrow = string.Empty;
                hrefrow += "<TR>\n";
                // The link uses ShowDefaultOwner from the database's common options, while the
                // label uses the value from the options passed in.
                hrefrow += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(trig, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, 
                    SqlDatabaseObject.ObjectName(trig.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                hrefrow += HtmlHelper.TableCell(extendedProperties);
                hrefrow += "</TR>\n";

                output += hrefrow;

                // Each trigger page is written between Enter and Leave on the shared
                // HtmlFilesRelations instance, and only then is the TOC entry added.
                HtmlFilesRelations.Instance.Enter();
                trig.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // The TOC entry gets an empty owner and the full row HTML.
                toc.AddObject(trig.Name, trig.Url, string.Empty, string.Empty, string.Empty, ObjectType.DDLTrigger, hrefrow);
                nDdlTriggers++;
            }

            // Fill html
            dblistfile.Replace(Constants.HTML_IMAGE_DIR32, HtmlHelper.GetImageDir32(options));
            dblistfile.Replace(Constants.HTML_IMAGE_DIR, HtmlHelper.GetImageDir(options));
            dblistfile.Replace(Constants.HTML_ROW_LIST, output);

            // Make TOC tree
            toc.MakeRoot("DDL triggers", "2005DDL Triggers", files.GetDbUrl("DDLTriggers.htm"), ObjectType.DDLTrigger);

            dblistfile.Replace(Constants.HTML_TOTAL_ROWS, nDdlTriggers.ToString(CultureInfo.CurrentCulture));
            // SelectBlock always receives the empty flag; with ShowEmptySections off, an empty
            // list also disables the DDLTRIGGERS block.
            HtmlHelper.SelectBlock(dblistfile, "DDLTRIGGERS", nDdlTriggers == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(dblistfile, "DDLTRIGGERS", nDdlTriggers == 0);
            }
            dblistfile.Replace(Constants.HTML_HREF_DBOVERVIEW, HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // Write all HTML data
            files.WriteResultFile(files.GetDbPath("DDLTriggers.htm"), dblistfile.ToString(),
                new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
                SqlObjectUtil.GetObjectTypeString(ObjectType.DDLTrigger)));

            Logger.Info("Documenting DdlTriggerCollection finished successfully.");
        }

        /// <summary>
        /// DDL triggers have no file group, owner or partition scheme pages; each of these methods
        /// returns an empty file name.
        /// </summary>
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

        #endregion
    }
}
