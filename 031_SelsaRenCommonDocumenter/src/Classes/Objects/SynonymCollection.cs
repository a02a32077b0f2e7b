using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
   /// <summary>
   /// Collection of database synonyms
   /// </summary>
   public class SynonymCollection : ScriptingBaseCollection<Synonym>
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="db">Database instance</param>
      public SynonymCollection(BaseDocDatabase db)
         : base(db)
      {
      }

      /// <summary>
      /// Documenting string used in the overall progress bar
      /// </summary>
      public override string DocumentingString
      {
         get
         {
            return DocCommon.UpdateStrings(strings.DocumentingSynonyms);
         }
      }

      /// <summary>
      /// True if database objects are grouped by filegroup
      /// </summary>
      public override bool GroupedByFg
      {
         get
         {
            return false;
         }
      }

      /// <summary>
      /// True if database objects are grouped by partition scheme
      /// </summary>
      public override bool GroupedByPs
      {
         get
         {
            return false;
         }
      }

      /// <summary>
      /// True if database objects are schema based
      /// </summary>
      public override bool IsSchemaBased
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// String shown while the synonyms are reloaded
      /// </summary>
      public override string ReloadingString
      {
         get
         {
            return DocCommon.UpdateStrings(strings.ReloadingSynonyms);
         }
      }

      /// <summary>
      /// Version of the smallest version of the SQL server supported for the object in the collection
      /// </summary>
      public override SqlVersion StartCompatibility
      {
         get
         {
            // Synonyms are documented only for servers at or above this version.
            return SqlVersion.SqlAzureV12;
         }
      }

      /// <summary>
      /// Database objects type
      /// </summary>
      public override ObjectType Type
      {
         get
         {
            return ObjectType.Synonym;
         }
      }

      /// <summary>
      /// Makes HTML documentation page for the collection of database objects
      /// </summary>
      /// <param name="options">Collection of all options used for built-in SQL documentation</param>
      /// <param name="files">Collection of files and structure of folders used by built-in SQL documentation</param>
      /// <param name="status">Process status information</param>
      /// <param name="toc">Chm help file contents</param>
      /// <param name="index">Chm help file index</param>
      /// <param name="glossary">Glossary list for this batch document</param>
      /// <remarks>
      /// This method iterates collection of database objects applying <see cref="Synonym.Documenting"/> method on every single object
      /// </remarks>
      public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
      {
         Logger.Info($"Documenting {nameof(SynonymCollection)} started.");

         string aux;
         string rowList = string.Empty;

         int totalRows = 0;
         StringBuilder page = new StringBuilder(Templates.Instance["synonyms.htm"]);

         // The count uses the same Analyzable filter as the loop below, so the partial progress
         // total matches the number of NextPartial calls exactly.
         var analyzable = this.Cast<Synonym>().Count(synonym => synonym.Analyzable);
         status.InitPartial(analyzable);

         // Rows are ordered by owner, then name, so the page table and the help contents list
         // synonyms grouped by owner in a stable order.
         foreach (Synonym synonym in this.Cast<Synonym>().Where(synonym => synonym.Analyzable).
            OrderBy(s1 => s1.Owner).ThenBy(s1 => s1.Name))
         {
            // Progress text is built from the synonym name alone, without the owner, unlike the
            // link text in the first cell.
            status.NextPartial(false, SqlDatabaseObject.ObjectName(synonym.Name, synonym.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            // Cancellation is checked after each progress step and aborts the whole page by
            // exception, so no partial synonyms page is written.
            if (status.StopProcess)
               throw new UserBrokenProcessException();

            aux = "<TR>\n";
            aux += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref((SqlObject)synonym, options.DbOptions.OptionalItems.ShowDefaultOwner,SqlDatabaseObject.ObjectName(synonym.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
            // The schema cell links to the schema page by the name held on the underlying
            // schema-scoped object; the cast fails if Obj is not that type.
            aux += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(((Sql2005SchemaScopedObject)synonym.Obj).SchemaName, ObjectType.Schema, this.Database.Objects, this.Database.ObjectCollections[ObjectType.Schema], string.Empty));
            string extProp= synonym.GetExtPropSqlObject(options.DbOptions.ExtPropName);
            aux += HtmlHelper.TableCell(extProp);
            // The trailing non-breaking space keeps the cell from being empty when the formatted
            // date is empty.
            aux += HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(synonym.Obj.CreateDate) + @"&nbsp;");
            aux += "</TR>\n";

            // The same row markup is kept in aux and passed to the help contents entry below, so
            // the row must be complete before that call.
            rowList += aux;

            // Enter and Leave bracket the per-synonym page so file relations recorded during
            // Documenting are tied to this object; an exception in Documenting skips Leave.
            HtmlFilesRelations.Instance.Enter();
            synonym.Documenting(options, files, index, glossary);
            HtmlFilesRelations.Instance.Leave();

            // Each synonym is added to the help contents under its owner, after its own page has
            // set synonym.Url.
            toc.AddObject(synonym.Name, synonym.Url, string.Empty, string.Empty, synonym.Owner, ObjectType.Synonym, aux);

            totalRows++;
         }

         page.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
         page.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

         page.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
         page.Replace("<!--HREF_VIEWS-->", HtmlHelper.MakeOptionalHref("views.htm", "Views", options));
         page.Replace("<!--HREF_FUNCTIONS-->", HtmlHelper.MakeOptionalHref("functions.htm", "Functions", options));
         page.Replace("<!--HREF_PROCEDURES-->", HtmlHelper.MakeOptionalHref("procedures.htm", "Procedures", options));
         page.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

         // The root node is made after all objects are added, pointing at the synonyms page
         // written at the end of this method.
         toc.MakeRoot("Synonyms", "2005Synonyms", files.GetDbUrl("synonyms.htm"), ObjectType.Synonym);

         // Replacing the row list after the header placeholders means markers inside row text are
         // never substituted again.
         page.Replace("<!--ROW_LIST-->", rowList);
         // Row count is formatted with the current culture, so digit grouping follows the user's
         // locale.
         page.Replace("<!--TOTAL_ROWS-->", totalRows.ToString(System.Globalization.CultureInfo.CurrentCulture));
         // With zero rows the empty-section variant of the SYNONYMS block is selected; the list
         // variant is used otherwise.
         HtmlHelper.SelectBlock(page, "SYNONYMS", (0 == totalRows));

         // When empty sections are hidden, an empty SYNONYMS block is disabled as well as switched
         // to its empty variant.
         if (false == options.ShowEmptySections)
         {
            HtmlHelper.DisableBlock(page, "SYNONYMS", (0 == totalRows));
         }

         TopBottomContent content = new TopBottomContent(Database.DatabaseInfo.ServerName,
            Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Synonym), string.Empty, string.Empty);
         // The page is written only after every synonym was documented; a cancel or error leaves
         // the previous file untouched.
         files.WriteResultFile(files.GetDbPath("synonyms.htm"), page.ToString(), content);

         Logger.Info($"Documenting {nameof(SynonymCollection)} finished successfully.");
      }

      /// <summary>
      /// Makes HTML documentation page for the collection of database objects
      /// </summary>
      /// <param name="tree">Structured list of database object to be built in table format on the page</param>
      /// <param name="owner">Name used for the web page built for the collection</param>
      /// <param name="options">Collection of all options used for built-in SQL documentation</param>
      /// <param name="files">Collection of files and structure of folders used by built-in SQL documentation</param>
      /// <returns>Name for web page built for the collection</returns>
      public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
      {
         // Synonyms are not grouped by filegroup, so no page is made and an empty name is
         // returned.
         return string.Empty;
      }

      /// <summary>
      /// Makes HTML documentation page for the collection of database objects
      /// </summary>
      /// <param name="tree">Structured list of database object to be built in table format on the page</param>
      /// <param name="owner">Name used for the web page built for the collection</param>
      /// <param name="options">Collection of all options used for built-in SQL documentation</param>
      /// <param name="files">Collection of files and structure of folders used by built-in SQL documentation</param>
      /// <returns>Name for web page built for the collection</returns>
      public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
      {
         // The by-owner page reuses the main synonyms template; only the table content differs.
         StringBuilder page = new StringBuilder(Templates.Instance["synonyms.htm"]);

         page.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
         page.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

         // The owner column header follows whether the database uses schemas.
         page.Replace("<!--OWNERNAME-->", this.Database.UseSchema ? "Schema" : "Owner");

         // The table is built from the supplied tree for this owner, not from the collection
         // itself.
         Utilities.MakeContentTable(page, tree, "SYNONYMS");

         page.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
         page.Replace("<!--HREF_VIEWS-->", HtmlHelper.MakeOptionalHref("views.htm", "Views", options));
         page.Replace("<!--HREF_FUNCTIONS-->", HtmlHelper.MakeOptionalHref("functions.htm", "Functions", options));
         page.Replace("<!--HREF_PROCEDURES-->", HtmlHelper.MakeOptionalHref("procedures.htm", "Procedures", options));
         page.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

         // The file name is derived from the owner, so each owner gets its own page; the name is
         // returned for linking.
         string pageByOwnerName = Utilities.GetFileName("synonyms.htm", owner, "owner");
         string pageByOwnerPath = files.GetDbPath(pageByOwnerName);
         TopBottomContent content = new TopBottomContent(Database.DatabaseInfo.ServerName,
            Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Synonym), string.Empty, string.Empty);
         files.WriteResultFile(pageByOwnerPath, page.ToString(), content);

         return pageByOwnerName;
      }

      /// <summary>
      /// Makes HTML documentation page for the collection of database objects
      /// </summary>
      /// <param name="tree">Structured list of database object to be built in table format on the page</param>
      /// <param name="owner">Name used for the web page built for the collection</param>
      /// <param name="options">Collection of all options used for built-in SQL documentation</param>
      /// <param name="files">Collection of files and structure of folders used by built-in SQL documentation</param>
      /// <returns>Name for web page built for the collection</returns>
      public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
      {
         // Synonyms are not grouped by partition scheme, so no page is made and an empty name is
         // returned.
         return string.Empty;
      }
   }
}
