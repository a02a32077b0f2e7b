/*
 * Builds the HTML documentation page for one stored procedure. The constructor registers this
 * object type's section options once in the shared DbObjectOptionCollection under DictKey, taking
 * their values from the procedure option settings. IsChecked later reads those options back.
 * Documenting fills the "procedure.htm" template by replacing placeholders, adds the page and its
 * sections to the CHM index, adds each parameter to the glossary and writes the finished file.
 * Parameters and RecordSets are exposed as collections that Documenting only reads.
 */
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Procedure info
    /// </summary>
    public class Procedure : SqlDatabaseObject
    {

        /// <summary>
        /// Parameters
        /// </summary>
        private readonly List<Param> m_parameters = new List<Param>();

        /// <summary>
        /// Record sets
        /// </summary>
        private readonly List<List<Param>> m_recordSets = new List<List<Param>>();

        /// <summary>
        /// Get or set the procedure type
        /// </summary>
        public string ProcedureType { get; set; } = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database">Database</param>
        /// <param name="obj">Source object</param>
        public Procedure(BaseDocDatabase database, Scripting.SqlObject obj) : base(database, obj)
        {
            //Fill in fragment options
            //if were not found options for our type inside a global collection, make them
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                //our options
                List<DbObjectOption> options = new List<DbObjectOption>();

                //quick link for easy reading code
                DumpProcedureOptions fragOptions = m_database.CommonOptions.DbOptions.ProcedureOptions;

                //iterate through all options and sets them
                foreach (ProcedureOptionTypes optionType in System.Enum.GetValues(typeof(ProcedureOptionTypes)))
                {
                    // Each option is named after its enum value's string, and IsChecked looks it
                    // up by that same string, so the two must stay identical; Checked starts as
                    // true before the switch overrides it.
                    DbObjectOption toAdd = new DbObjectOption()
                    {
                        Name = optionType.ToString(),
                        Checked = true
                    };

                    // The switch takes each option's on/off value from the procedure settings and
                    // its display label from GuiStrings; enum values not listed here set toAdd to
                    // null and are never registered.
                    switch (optionType)
                    {
                        case ProcedureOptionTypes.ExtendedProperties:
                            toAdd.Checked = fragOptions.ExtendedProperties;
                            toAdd.Display = GuiStrings.ExtendedProperties;
                            break;
                        case ProcedureOptionTypes.OptionsSection:
                            toAdd.Checked = fragOptions.OptionsSection;
                            toAdd.Display = GuiStrings.OpTionsSection;
                            break;
                        case ProcedureOptionTypes.Properties:
                            toAdd.Checked = fragOptions.Properties;
                            toAdd.Display = GuiStrings.Properties;
                            break;
                        case ProcedureOptionTypes.Parameters:
                            toAdd.Checked = fragOptions.Parameters;
                            toAdd.Display = GuiStrings.ParaMeters;
                            break;
                        case ProcedureOptionTypes.Permissions:
                            toAdd.Checked = fragOptions.Permissions;
                            toAdd.Display = GuiStrings.PerMissions;
                            break;
                        default:
                            toAdd = null;
                            break;
                    }

                    // Only options matched by a switch case reach the list, so the stored set
                    // holds exactly the five handled types.
                    if (toAdd != null)
                    {
                        //add current option
                        options.Add(toAdd);
                    }
                }

                //add options collection for current procedure type, we don't need to check since if we are inside
                //'if' block this must be unique value
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }

        /// <summary>
        /// Gets procedure parameters
        /// </summary>
        public ICollection<Param> Parameters => m_parameters;

        /// <summary>
        /// Permissions filter for the object
        /// </summary>
        public override PermissionObjectSet PermissionSet => PermissionObjectSet.SetCheck(true, true, false, false, false, false, true, false, true, true, false, false, false);

        /// <summary>
        /// Gets record sets
        /// </summary>
        public ICollection<List<Param>> RecordSets => m_recordSets;

        /// <summary>
        /// Overriding Documeting method
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            // The later property lines dereference sqlObj with no null check, so Obj must be a
            // SqlProcedure; the 2008 and 2014 casts stay null for older objects and switch off
            // version-specific output further down.
            SqlProcedure sqlObj = Obj as SqlProcedure;
            Sql2008Procedure sql2008Obj = sqlObj as Sql2008Procedure;
            Sql2014Procedure sql2014Obj = sqlObj as Sql2014Procedure;

            //get template
            StringBuilder t = new StringBuilder(Templates.Instance["procedure.htm"]);

            // fn is the page link used in the index anchors and, prefixed with "../", in the
            // glossary; path is where the page file is written.
            string fn = Url;
            string path = Path;
            // The extended-property text is fetched with the per-type ExtendedProperties option
            // passed along, then placed into the template before any other replacement.
            string shex = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(ProcedureOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(t, shex, files, true);

            //get chm subtree
            index.AddElement(Name + " procedure", fn);
            // AddStartChild and AddLastChild bracket the section entries, so each added entry
            // nests under the procedure's own index entry in the same order as the page sections.
            index.AddStartChild();

            //get indexes
            if (IsChecked(ProcedureOptionTypes.Properties))
            {
                index.AddElement("properties", fn + "#properties");
            }
            if (IsChecked(ProcedureOptionTypes.Parameters))
            {
                index.AddElement("parameters", fn + "#parameters");
            }
            // The dependencies and DDL entries depend on the global performance-intensive
            // settings, not on the per-type options the other entries use.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", fn + "#dependencies");
            }

            if (IsChecked(ProcedureOptionTypes.Permissions))
            {
                index.AddElement("permissions", fn + "#permissions");
            }
            if (IsChecked(ProcedureOptionTypes.OptionsSection))
            {
                index.AddElement("options", fn + "#options");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", fn + "#ddl");
            }
            index.AddLastChild();

            //=======================================================================

            t.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            // Image directory placeholders are replaced before any fragment is inserted into the
            // template.
            t.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            // NAME gets the bare name, while NAMEHEADER may include the default owner depending on
            // ShowDefaultOwner.
            t.Replace("<!--NAME-->", Name);
            t.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            //=======================================================================

            //=======================================================================
            #region user or schema
            if (m_database.UseSchema)
            {
                // In schema mode the template's OWNER placeholder is first swapped for two rows,
                // Schema and Owner, which carry their own OWNER and OWNER1 placeholders; the later
                // replacements then fill those rows, so this order must stay.
                string owner = "\r\n\t\t\t\t\t\t<TR>\r\n\t\t\t\t\t\t\t<TD>&nbsp;Schema&nbsp;</TD>\r\n\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n\t\t\t\t\t\t</TR>\r\n\t\t\t\t\t\t<TR>\r\n\t\t\t\t\t\t\t<TD>&nbsp;Owner&nbsp;</TD>\r\n\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>\r\n\t\t\t\t\t\t</TR>";

                t.Replace("<!--OWNER-->", owner);
                // This branch dereferences sqlObj2005 without a null check, so schema mode
                // requires the procedure to be a Sql2005Procedure.
                Sql2005Procedure sqlObj2005 = sqlObj as Sql2005Procedure;
                // If the schema object was not resolved, the plain schema name is written;
                // otherwise a link is built through the schema collection.
                if (sqlObj2005.Schema == null)
                {
                    t.Replace("<!--OWNER-->", sqlObj2005.SchemaName);
                }
                else
                {
                    string schemato = HtmlHelper.MakeObjectHrefByName(sqlObj2005.Owner, ObjectType.Schema, m_database.Objects, m_database.ObjectCollections[ObjectType.Schema], ObjectName(sqlObj2005.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    t.Replace("<!--OWNER-->", schemato);
                }

                // The owner shown falls back in order: owning principal name, then the schema's
                // owner, then an empty string, which is still passed to the link builder.
                string princiname = string.Empty;
                if (sqlObj2005.OwningPrincipal != null)
                {
                    princiname = sqlObj2005.OwningPrincipal.Name;
                }
                else if (sqlObj2005.Schema != null)
                {
                    princiname = sqlObj2005.Schema.Owner;
                }

                string prinicHref = HtmlHelper.MakeObjectHrefByName(princiname, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], ObjectName(princiname, options.DbOptions.OptionalItems.ShowDefaultOwner));

                t.Replace("<!--OWNER1-->", prinicHref);
            }
            else
            {
                // Without schemas there is a single Owner row, and the owner name is linked
                // through the user collection.
                string owner = "\r\n\t\t\t\t\t\t<TR>\r\n\t\t\t\t\t\t\t<TD>&nbsp;Owner&nbsp;</TD>\r\n\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n\t\t\t\t\t\t</TR>";

                t.Replace("<!--OWNER-->", owner);

                string ownerhref = HtmlHelper.MakeObjectHrefByName(sqlObj.Owner, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], ObjectName(sqlObj.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

                t.Replace("<!--OWNER-->", ownerhref);
            }
            #endregion

            #region is "native compiled" option
            //SqlServer2014+ supports creating natively compiled stored procedures which can realy on memory optimized tables as well
            //Procedures Usese_Native_Compilation property
            if (sql2014Obj != null)
            {
                // This row is inserted only for 2014-level objects; for other objects the
                // NATIVE_COMPILED placeholder is never replaced here.
                string natComp = "\r\n\t\t\t\t\t\t<TR>\r\n\t\t\t\t\t\t\t<TD>&nbsp;Is&nbsp;native&nbsp;compiled&nbsp;</TD>\r\n\t\t\t\t\t\t\t<!--IS_NATIVE_COMPILED-->\r\n\t\t\t\t\t\t</TR>";

                //add "native compiled" option on HTML
                t.Replace("<!--NATIVE_COMPILED-->", natComp);

                // The flag becomes a yes or no image cell that fills the IS_NATIVE_COMPILED slot
                // inside the row just inserted.
                string nativeCompiled = (sql2014Obj.UsesNativeCompilation) ? HtmlHelper.MakeBoolImageRowLeft(true) : HtmlHelper.MakeBoolImageRowLeft(false);
                t.Replace("<!--IS_NATIVE_COMPILED-->", nativeCompiled);
            }
            #endregion

            // An empty ProcedureType is written as a single space, for example "" becomes " ", so
            // the cell is not left blank; any other value is written as is.
            t.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(sqlObj.CreateDate));
            t.Replace("<!--PROCEDURE_TYPE-->", (ProcedureType.Length == 0) ? " " : ProcedureType);
            t.Replace("<!--ANSI_NULLS-->", sqlObj.IsAnsiNullsOn ? "ON" : "OFF");
            // The object id is formatted with the current culture, while lengths further down use
            // the invariant culture.
            t.Replace("<!--ID-->", sqlObj.Id.ToString(CultureInfo.CurrentCulture));
            t.Replace("<!--QUOTED_IDENTIFIER-->", sqlObj.IsQuotedIdentifierOn ? "ON" : "OFF");

            //=====================>
            ISql2005AssemblyModule sqlObj2005Clr = SqlObject as ISql2005AssemblyModule;
            // The CLR block is chosen by whether SqlObject implements the assembly module
            // interface; SelectBlock gets true for Transact-SQL procedures.
            HtmlHelper.SelectBlock(t, "CLR", sqlObj2005Clr == null);
            if (sqlObj2005Clr == null)
            {
                // Encryption defaults to false when the object has no commented body or the body
                // is null.
                bool isEncrypted = false;
                if (SqlObject is ISqlCommentedObject tmpBody && tmpBody.Body != null)
                {
                    isEncrypted = tmpBody.Body.IsEncrypted;
                }
                t.Replace("<!--IS_ENCRYPTED-->", HtmlHelper.MakeBoolImageRowLeft(isEncrypted));
                t.Replace("<!--IMP_TYPE-->", "Transact SQL");
            }
            else
            {
                //assembly
                string assemblyHref = sqlObj2005Clr.Assembly == null ? 
                    sqlObj2005Clr.AssemblyName : 
                    HtmlHelper.MakeObjectHrefByScriptingObject(sqlObj2005Clr.Assembly, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner);

                // A resolved assembly becomes a link to its page; an unresolved one is shown by
                // its plain AssemblyName.
                t.Replace("<!--ASSEMBLY-->", assemblyHref);

                t.Replace("<!--ASSEMBLY_CLASS-->", sqlObj2005Clr.AssemblyClass);
                t.Replace("<!--ASSEMBLY_METHOD-->", sqlObj2005Clr.AssemblyMethod);
                t.Replace("<!--IMP_TYPE-->", "CLR");
                // CLR procedures always lose the OPTIONS block here, whatever the OptionsSection
                // setting is.
                HtmlHelper.DisableBlock(t, "OPTIONS", true);
            }

            //make parameters
            StringBuilder paramsSb = new StringBuilder();

            // Each parameter becomes one table row; for 2008-level objects an extra read-only
            // column is added, matching the SQL2008 block kept visible below.
            foreach (Param param in Parameters)
            {
                // shex is reused for each parameter's own extended property, looked up as a
                // "parameter" sub-object by name.
                shex = GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "parameter", param.Name);
                string typeout = m_database.DataTypeString(param.Id, param.Type);
                if (sql2008Obj != null)
                {
                    // IsOutput true is labelled "Input/output or output", false is labelled
                    // "Input"; the length uses the invariant culture.
                    paramsSb.Append(HtmlHelper.MakeRow(param.Name, shex, typeout, param.Length.ToString(CultureInfo.InvariantCulture), (param.IsOutput) ? "Input/output or output" : "Input", HtmlHelper.MakeBoolImageString(param.IsReadOnly)));
                }
                else
                {
                    paramsSb.Append(HtmlHelper.MakeRow(param.Name, shex, typeout, param.Length.ToString(CultureInfo.InvariantCulture), (param.IsOutput) ? "Input/output or output" : "Input"));
                }
                // The glossary call sits between Leave and Enter on HtmlFilesRelations, so the
                // pair must stay balanced around it.
                HtmlFilesRelations.Instance.Leave();
                // The glossary link is "../" plus the page link, for example "../proc.htm" when fn
                // is "proc.htm".
                glossary.AddItem(param.Name, Name, Owner, Database, Server, "../" + fn, param.Type, param.Length.ToString(CultureInfo.InvariantCulture), ObjectType.Procedure, GlossaryObjectType.Parameter, shex);
                HtmlFilesRelations.Instance.Enter();
            }

            // Older objects have the SQL2008 block disabled, hiding the read-only column header.
            if (sql2008Obj == null)
            {
                HtmlHelper.DisableBlock(t, "SQL2008", true);
            }

            // The PARAMETERS block is chosen by whether any parameter row was built.
            HtmlHelper.SelectBlock(t, "PARAMETERS", paramsSb.Length == 0);
            t.Replace("<!--PARAMETERS-->", paramsSb.ToString());

            //  make recordsets
            int col = 0;
            
            // col counts columns across all recordsets, not recordsets; for example, recordsets of
            // 3 and 0 columns give col 3, and both are still rendered.
            if (options.DbOptions.PerformanceIntensive.ResultSet)
            {
                StringBuilder dataSets = new StringBuilder();
                // Recordsets are numbered from 1 in the order they sit in m_recordSets.
                int dataSetId = 1;
                foreach (List<Param> dataSet in m_recordSets)
                {
                    // Each recordset gets its own copy of the recordset fragment template, named
                    // and filled with one row per column.
                    StringBuilder rowSb = new StringBuilder(Templates.Instance["fragment_recordset.htm"]);
                    rowSb.Replace("<!--RECORDSETNAME-->", "Recordset " + dataSetId.ToString(CultureInfo.CurrentCulture));
                    StringBuilder attrSb = new StringBuilder();

                    foreach (Param attr in dataSet)
                    {
                        attrSb.Append("<TR>\n");
                        attrSb.Append(HtmlHelper.TableCell(attr.Name));
                        attrSb.Append(HtmlHelper.TableCell(attr.Type));
                        attrSb.Append(HtmlHelper.TableCell(attr.Length.ToString(CultureInfo.InvariantCulture)));
                        attrSb.Append("</TR>\n");
                        col++;
                    }
                    rowSb.Replace("<!--RECORDSET-->", attrSb.ToString());

                    dataSets.Append(rowSb);
                    dataSetId++;
                }

                // With col at 0 the empty variant of the RECORDSETS block is selected, even if
                // recordsets exist but all have no columns.
                HtmlHelper.SelectBlock(t, "RECORDSETS", col == 0);
                t.Replace("<!--RECORDSETS-->", dataSets.ToString());
                HtmlHelper.SelectBlock(t, "RECORDSETS", col == 0);
                t.Replace("<!--RECORDSETS-->", dataSets.ToString());
            }
            else
            {
                // With result-set documentation off, the block is disabled and the RECORDSETS
                // placeholder is left unfilled.
                HtmlHelper.DisableBlock(t, "RECORDSETS", true);
            }

            // replace permissions
            string perm = GetFullObjectPermissions(IsChecked(ProcedureOptionTypes.Permissions), files, options);
            t.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            t.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            // The permission text is built with the per-type Permissions option passed along, and
            // the section is hidden again at the end if that option is off.
            t.Replace("<!--PERMISSIONS-->", perm);

            // replace dependencies if there is any
            string dependnecies = GetDependencies(files);
            // Dependencies are inserted regardless of options here; their index entry depends on
            // PerformanceIntensive.Dependencies.
            t.Replace("<!--DEPENDENCIES-->", dependnecies);
            
            // replace external templates
            ReplaceExtTemplate(t, options, files);

            // replace ddl
            t.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            // replace parameters
            HtmlHelper.ReplaceExtParametersTemplate(t);

            //Show/hide sections
            HtmlHelper.DisableBlock(t, "PROPERTIES", !IsChecked(ProcedureOptionTypes.Properties));
            // RECORDSETS is hidden when result sets are off or, unless empty sections are shown,
            // when col is 0; for example, ShowEmptySections false with col 0 hides it.
            HtmlHelper.DisableBlock(t, "RECORDSETS", !options.DbOptions.PerformanceIntensive.ResultSet || (!options.ShowEmptySections && col == 0));
            // PARAMETERS is hidden when its option is off or, unless empty sections are shown,
            // when no parameter row was built.
            HtmlHelper.DisableBlock(t, "PARAMETERS", !IsChecked(ProcedureOptionTypes.Parameters) || (!options.ShowEmptySections && paramsSb.Length == 0));
            HtmlHelper.DisableBlock(t, "PERMISSIONS", !IsChecked(ProcedureOptionTypes.Permissions));
            HtmlHelper.DisableBlock(t, "OPTIONS", !IsChecked(ProcedureOptionTypes.OptionsSection));
            HtmlHelper.DisableBlock(t, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            // Extended properties need both the global ExtProperties setting and the per-type
            // option to be on.
            HtmlHelper.DisableBlock(t, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(ProcedureOptionTypes.ExtendedProperties));

            // The CUSTOM_TAGS block is always disabled for procedures.
            HtmlHelper.DisableBlock(t, "CUSTOM_TAGS", true);

            // Header and footer content carries server, database, type string, owner and name for
            // the written page.
            TopBottomContent content = new TopBottomContent(m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name);
            files.WriteResultFile(path, t.ToString(), content);
        }

        /// <summary>
        /// Scan if the fragment's subtype is checked to be documented
        /// </summary>
        /// <param name="option">Subtype</param>
        /// <returns>If checked it returns true</returns>
        private bool IsChecked(ProcedureOptionTypes option)
        {
            // The lookup uses DictKey and the enum value's string, matching the names registered
            // in the constructor.
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
