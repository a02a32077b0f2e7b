/*
 * Renders the HTML documentation page for one database trigger and decides which sections of that
 * page are shown. The constructor registers a list of per-section options once per DictKey in a
 * shared option collection. IsChecked reads that list back by option name. Documenting fills the
 * "trigger.htm" template, adds nested index entries, and writes the finished page to the trigger's
 * Path. Documenting depends on IsInsteadOf having been set beforehand, because this class only
 * reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Scripting;

using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using Directories = SelsaRen.Common.Documenter.Classes.Directories;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects 
{
	/// <summary>
	/// Documentation wrapper around a scripted trigger. Its PermissionSet is null, so triggers
	/// carry no permission section.
	/// </summary>
	public class Trigger: SqlDatabaseObject
	{
        /// <summary>
        /// Whether the trigger runs instead of the triggering statement. This class only reads the
        /// value, in Documenting, so it stays false until a caller assigns it.
        /// </summary>
        public bool IsInsteadOf { get; set; }

	    public override PermissionObjectSet PermissionSet
	    {
	        get { return null; }
	    }

        public Trigger(BaseDocDatabase database, Scripting.SqlObject obj) : base(database,obj)
		{
			// The option list is registered only the first time a trigger with this DictKey is
			// constructed. Later triggers reuse the same list, so they share one set of section
			// toggles.
			if(!DbObjectOptionCollection.Contains(DictKey))
			{
				List<DbObjectOption> list = new List<DbObjectOption>();
				DumpTriggerOptions options = m_database.CommonOptions.DbOptions.TriggerOptions;
				DbObjectOption option;
				foreach (TriggerOptionTypes value in Enum.GetValues(typeof(TriggerOptionTypes)))
				{
					// The initial Checked = true never survives: each kept enum value overwrites
					// it from the trigger options.
					option = new DbObjectOption { Name = value.ToString(), Checked = true };
					switch (value)
					{
						case TriggerOptionTypes.OptionsSection:
							// Name is the enum value's text, which is the same string IsChecked
							// uses for its lookup. Display carries the caption shown to the user.
							option.Checked = options.OptionsSection;
							option.Display = GuiStrings.OpTionsSection;
							break;
						case TriggerOptionTypes.Properties:
							option.Checked = options.Properties;
							option.Display = GuiStrings.Properties;
							break;
						case TriggerOptionTypes.Type:
							option.Checked = options.Type;
							option.Display = GuiStrings.TypeY;
							break;
						case TriggerOptionTypes.ExtendedProperties:
							option.Checked = options.ExtendedProperties;
							option.Display = GuiStrings.ExtendedProperties;
							break;
						default:
							// Any TriggerOptionTypes value without a case here is dropped from the
							// list, so IsChecked cannot find it by name.
							option = null;
							break;
					}
					if (option != null)
						list.Add(option);
				}
				DbObjectOptionCollection.Add(DictKey, list);
			}
		}

        #region documenting
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{

            // The parent table or view is looked up through the scripting layer from the trigger's
            // object id. It can be null, and the parent rows further down are filled only when it
            // is not null.
            Scripting.SqlObject parentTable = m_database.DbScripting.GetParentObjectBySubObjectId(Obj.Id);
            var obj = Obj as SqlTrigger;

            var builder = new System.Text.StringBuilder(Templates.Instance["trigger.htm"]);
            var objectUrl = Url;
            var path = Path;
            string extendedString = string.Empty;

            extendedString = GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "trigger", Name);
            // The extended-property description is found by level "trigger" and this trigger's
            // Name, and it is placed into the main description area of the page.
            HtmlHelper.PrepareMainExtPropertyString(builder, extendedString, files, true);

            index.AddElement(Name + " table trigger", objectUrl);
            // Child entries sit between AddStartChild and AddLastChild, so they nest under the
            // trigger's entry. Each one links to an in-page anchor. Their conditions are the same
            // ones that disable the matching sections further down, so the index points only at
            // sections that are rendered.
            index.AddStartChild();
            if (IsChecked(TriggerOptionTypes.Properties))
                index.AddElement("properties", objectUrl + "#properties");
            if (IsChecked(TriggerOptionTypes.Type))
                index.AddElement("type", objectUrl + "#type");
            if (options.DbOptions.PerformanceIntensive.Dependencies)
                index.AddElement("dependencies", objectUrl + "#dependencies");
            if (IsChecked(TriggerOptionTypes.OptionsSection))
                index.AddElement("options", objectUrl + "#options");
            if (options.DbOptions.PerformanceIntensive.Ddl)
                index.AddElement("ddl", objectUrl + "#ddl");
            index.AddLastChild();

            // When extended properties are switched off, an empty SortedList is passed, which
            // produces the table rows for no properties.
            var extPropRows = HtmlHelper.MakeExtPropTableRows(options.DbOptions.ExtProperties ?
                                                                  GetExtendedPropertiesSqlSubObject("trigger", Name)
                                                                      : new SortedList());
            HtmlHelper.ReplaceExtTemplate(builder, extPropRows, options, files);
            builder.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            builder.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            builder.Replace("<!--NAME-->", Name);
            // #30390 DB Schema: Default owner should be shown when doing Documenting
            builder.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // Servers newer than SQL 2000, and Azure, get separate Schema and Owner rows. Older
            // servers get a single Owner row built from the trigger's Owner.
            if ((int)m_database.ServerCompatibilityLevel > (int) SqlVersion.Sql2000  ||  m_database.ServerCompatibilityLevel == SqlVersion.SqlAzure)
			{
                var trigger = Obj as Sql2005Trigger;
                string sRowTemplate =
                    "\r\n"+
                    "\t\t\t\t\t\t<TR>\r\n" +
                    "\t\t\t\t\t\t\t<TD>&nbsp;Schema&nbsp;</TD>\r\n" +
                    "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n" +
                    "\t\t\t\t\t\t</TR>\r\n"+

                    "\t\t\t\t\t\t<TR>\r\n" +
                    "\t\t\t\t\t\t\t<TD>&nbsp;Owner&nbsp;</TD>\r\n" +
                    "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>\r\n" +
                    "\t\t\t\t\t\t</TR>";

                // The inserted row template contains the <!--OWNER--> placeholder again, so the
                // next Replace fills that inner placeholder with the schema text or link.
                builder.Replace("<!--OWNER-->", sRowTemplate);
                if (trigger.Schema == null)
                    builder.Replace("<!--OWNER-->", trigger.SchemaName);
                else
                    builder.Replace("<!--OWNER-->", HtmlHelper.MakeObjectHrefByScriptingObject(trigger.Schema, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));

                string owner = string.Empty;
                // The owner falls back in order: the owning principal's name, then the schema's
                // owner, then an empty string when neither object is present.
                if (trigger.OwningPrincipal != null)
                    owner = trigger.OwningPrincipal.Name;
                else if (trigger.Schema != null)
                    owner = trigger.Schema.Owner;

                string sHref = HtmlHelper.MakeObjectHrefByName(owner, ObjectType.User, m_database.Objects,
                    m_database.ObjectCollections[ObjectType.User], ObjectName(owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                builder.Replace("<!--OWNER1-->", sHref);
            }
            else
            {
                string sRowTemplate =
                "\r\n" +
                "\t\t\t\t\t\t<TR>\r\n" +
                "\t\t\t\t\t\t\t<TD>&nbsp;Owner&nbsp;</TD>\r\n" +
                "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n" +
                "\t\t\t\t\t\t</TR>";

                builder.Replace("<!--OWNER-->", sRowTemplate);

                string sHref = HtmlHelper.MakeObjectHrefByName(obj.Owner, ObjectType.User, m_database.Objects,
                    m_database.ObjectCollections[ObjectType.User], ObjectName(obj.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                builder.Replace("<!--OWNER-->", sHref);
            }

            builder.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(obj.CreateDate));
            builder.Replace("<!--QUOTED_IDENTIFIER-->", obj.IsQuotedIdentifierOn ? "ON" : "OFF");
            builder.Replace("<!--ANSI_NULLS-->", obj.IsAnsiNullsOn ? "ON" : "OFF");
            // The numeric object id is shown in the current culture's number format.
            builder.Replace("<!--ID-->", obj.Id.ToString(CultureInfo.CurrentCulture));
            builder.Replace("<!--IS_DISABLED-->", HtmlHelper.MakeBoolImageRowLeft(obj.IsDisabled));

            var clrTrigger = SqlObject as ISql2005AssemblyModule;
            // The CLR block is selected according to whether the scripted object exposes
            // assembly-module data. That same test picks the Transact SQL branch or the CLR branch
            // below.
            HtmlHelper.SelectBlock(builder, "CLR", clrTrigger == null);
            if (clrTrigger == null)
            {
                var isEncrypted = false;
                var objWithBody = SqlObject as ISqlCommentedObject;
                // A trigger with no commented body object, or with a null body, is reported as not
                // encrypted.
                if (objWithBody != null && objWithBody.Body != null)
                    isEncrypted = objWithBody.Body.IsEncrypted;

                builder.Replace("<!--IS_ENCRYPTED-->", HtmlHelper.MakeBoolImageRowLeft(isEncrypted));
                builder.Replace("<!--IMP_TYPE-->", "Transact SQL");
            }
            else
            {
                // When the assembly object is not resolved, its plain name is shown instead of a
                // link.
                var assembly = clrTrigger.Assembly == null ? clrTrigger.AssemblyName :
                    HtmlHelper.MakeObjectHrefByScriptingObject(clrTrigger.Assembly, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner);
                builder.Replace("<!--ASSEMBLY-->", assembly);
                builder.Replace("<!--ASSEMBLY_CLASS-->", clrTrigger.AssemblyClass);
                builder.Replace("<!--ASSEMBLY_METHOD-->", clrTrigger.AssemblyMethod);
                builder.Replace("<!--IMP_TYPE-->", "CLR");

                // CLR triggers have the OPTIONS block disabled here, in addition to the
                // option-driven disabling further down.
                HtmlHelper.DisableBlock(builder, "OPTIONS", true);
            }

            builder.Replace("<!--TYPE_INSTEADOF-->", HtmlHelper.MakeBoolImageRow(IsInsteadOf));
            builder.Replace("<!--TYPE_INSERT-->", HtmlHelper.MakeBoolImageRow(obj.IsInsert));
            builder.Replace("<!--TYPE_UPDATE-->", HtmlHelper.MakeBoolImageRow(obj.IsUpdate));
            builder.Replace("<!--TYPE_DELETE-->", HtmlHelper.MakeBoolImageRow(obj.IsDelete));


            builder.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            builder.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            if (parentTable != null)
            {
                // Any parent whose class is not Table is labelled as a view.
                builder.Replace("<!--PARENT_NAME-->", (parentTable.ObjectClass == SqlObjClass.Table ? " Table " : " View ") + parentTable.Name);
                builder.Replace("<!--PARENT_REFERENCE-->",
                                HtmlHelper.MakeObjectHrefByScriptingObject(parentTable, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));

            }

			// The DDL text comes from GetObjectDdl, is colour-coded as T-SQL and then wrapped in
			// the DDL block.
			builder.Replace("<!--DDL-->",
               HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            string dependencies = GetDependencies(files);
   
			builder.Replace("<!--DEPENDENCIES-->", dependencies);
			builder.Replace("<!--CUSTOM_TAGS_SEE_ALSO-->", string.Empty);
			builder.Replace("<!--CUSTOM_TAGS_IS_NEW-->", string.Empty);

			HtmlHelper.DisableBlock(builder, "PROPERTIES", !IsChecked(TriggerOptionTypes.Properties));
			HtmlHelper.DisableBlock(builder, "TYPE", !IsChecked(TriggerOptionTypes.Type));
			HtmlHelper.DisableBlock(builder, "DEPENDENCIES", !options.DbOptions.PerformanceIntensive.Dependencies);
			HtmlHelper.DisableBlock(builder, "OPTIONS", !IsChecked(TriggerOptionTypes.OptionsSection));
			HtmlHelper.DisableBlock(builder, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);

			// The extended-properties section needs both the global switch and this trigger's own
			// option to be on.
			HtmlHelper.DisableBlock(builder, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(TriggerOptionTypes.ExtendedProperties));
			HtmlHelper.DisableBlock(builder, "CUSTOM_TAGS", true);

			// The page is written to the trigger's Path, with a header and footer built from the
			// server, database, type, owner and name.
			files.WriteResultFile(
                    path,
                    builder.ToString(),
                    new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name));
		}
        #endregion

        /// <summary>
        /// Looks up the option by its enum name in the list the constructor registered for DictKey.
        /// </summary>
        private bool IsChecked(TriggerOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
		}
	}
}
