/*
 * Documents the whole set of triggers in one database and loads the one property the trigger
 * objects cannot supply themselves. Call ReloadMetadata first: it queries each trigger's
 * instead-of flag from a live server. Documenting then renders every analyzable trigger's own page
 * and builds an overall list page, "triggers.htm". It also writes one list page per parent table
 * or view and feeds the table of contents. GetTriggerString produces the table row that these list
 * pages share. Pages by file group and by partition scheme are empty, and pages by owner are built
 * from a content tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Scripting;

using DocCommon = SelsaRen.Common.Documenter.Classes.DocCommon;
using System.Globalization;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects 
{
    /// <summary>
    /// Typed collection of Trigger objects whose documentation output is schema-based.
    /// </summary>
    public class TriggerCollection: ScriptingBaseCollection<Trigger>
    {
        public TriggerCollection(BaseDocDatabase db)
            : base(db)
        { }

        //instance properties
        public override string DocumentingString { get { return DocCommon.UpdateStrings(strings.DocumentingTriggers); } }
        /// <summary>
        /// False here and in GroupedByPs, so PageByFileGroup and PageByPartitionScheme return an
        /// empty string.
        /// </summary>
        public override bool GroupedByFg { get { return false; } }

        public override bool GroupedByPs { get { return false; } }
        public override bool IsSchemaBased { get { return true; } }
        public override string ReloadingString { get { return DocCommon.UpdateStrings(strings.ReloadingTriggers); } }
        public override SqlVersion StartCompatibility { get { return SqlVersion.SqlAzureV12; } }
        public override ObjectType Type { get { return ObjectType.Trigger; } }


		/// <summary>
		/// Builds one table row of HTML: the linked name, the schema or owner, the description, the
		/// instead-of image, the trigger-type images, and the parent link. The result is used both
		/// in the overall list and in the per-parent lists.
		/// </summary>
		public string GetTriggerString(Trigger triggerWi)
		{
            var parentTable = Database.DbScripting.GetParentObjectBySubObjectId(triggerWi.Obj.Id);
            var docExtPropString = string.Empty;
            // The description is looked up only when the trigger has a parent. Otherwise that cell
            // stays empty.
            if (parentTable != null)
                docExtPropString = triggerWi.GetExtPropSqlSubObject(Database.CommonOptions.DbOptions.ExtPropName, "trigger", triggerWi.Name);
            string insteadOf;
			var row = string.Empty;
			row += "<TR>\n";
			row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(triggerWi, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(triggerWi.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner)));
		    // Schema-based databases link the schema name. Otherwise the cell links the owner as a
		    // user.
		    if (Database.UseSchema)
			{
                var trigger = triggerWi.Obj as Sql2005Trigger;
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(trigger.SchemaName, ObjectType.Schema,
                    Database.Objects, Database.ObjectCollections[ObjectType.Schema], string.Empty));
			}
			else
				row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(triggerWi.Owner, ObjectType.User,
                    Database.Objects,
					Database.ObjectCollections[ObjectType.User], string.Empty));

            row += HtmlHelper.TableCell(docExtPropString);
            // The instead-of tick appears only when the database compatibility level is above SQL
            // 2000 and the flag is set. Any other case shows a false image.
            insteadOf = (Database.DatabaseCompatibilityLevel > SqlVersion.Sql2000 && triggerWi.IsInsteadOf) ? HtmlHelper.MakeBoolImageRow(true) : HtmlHelper.MakeBoolImageRow(false);

			row +=  insteadOf + HtmlHelper.GetTriggerImageString(triggerWi.Obj as SqlTrigger) + "\n";
            if (parentTable != null)
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByScriptingObject(parentTable, Database, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
            else
                row += HtmlHelper.TableCell("&nbsp;");
			row += "</TR>\n";

			return row;
		}      
        
        #region documenting
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting TriggerCollection started.");
            var builder = new StringBuilder();
            var builderForTab = new StringBuilder();
            HtmlFilesRelations.Instance.Enter();

            string row;
            // Only analyzable triggers are counted. This count drives the progress total, the
            // TOTAL_ROWS value, and whether the section is shown as empty.
            var countedTriggers = this.Cast<Trigger>().Count(tr => tr.Analyzable);

            status.InitPartial(countedTriggers);
            var documentString = new System.Text.StringBuilder(Templates.Instance["triggers.htm"]);

            documentString.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            documentString.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            documentString.Replace("<!--OWNERNAME-->", Database.UseSchema == true ? "Schema" : "Owner");

            // Groups rows by the parent's Key. Each value is an object array holding the
            // accumulated row HTML, the parent object and a trigger count.
            SortedList tabDict = new SortedList();

            foreach (Trigger tir in this)
            {
                if (!tir.Analyzable)
                    continue;

                var parentTable = Database.DbScripting.GetParentObjectBySubObjectId(tir.Id);
                status.NextPartial(false, SqlDatabaseObject.ObjectName(tir.Owner, tir.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // A stop request aborts the whole documenting run with UserBrokenProcessException,
                // and no list pages are written.
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                // The first row is built between Leave and Enter, outside the HtmlFilesRelations
                // bracket. It feeds the overall list and the TOC entry. The second row, built
                // inside the bracket, feeds the per-parent pages.
                HtmlFilesRelations.Instance.Leave();
                string baseTriggerOnString = GetTriggerString(tir);
                builderForTab.Append(baseTriggerOnString);
                HtmlFilesRelations.Instance.Enter();
                row = GetTriggerString(tir);
                if (parentTable != null)
                {
                    if (tabDict.Contains(parentTable.Key))
                    {
                        // Appends the row and increments the count. For example, two triggers on
                        // the same table end as {row1+row2, table, 2}.
                        var oldRait = (object[])tabDict[parentTable.Key];
                        tabDict[parentTable.Key] = new object[]
                                                       {
                                                           (string) oldRait[0] + row, parentTable,
                                                           ((int) oldRait[2] + 1)
                                                       };
                    }
                    else
                        tabDict.Add(parentTable.Key, new object[] { row, parentTable, 1 });
                }

                // Each trigger's own page is written during the same pass that collects the rows.
                tir.Documenting(options, files, index, glossary);
                toc.AddObject(tir.Name, tir.Url, string.Empty, string.Empty, tir.Owner, ObjectType.Trigger, baseTriggerOnString);
            }

            if (tabDict.Keys.Count > 0)
                documentString.Replace("No Availability groups exist", string.Empty);
            // Writes one page per parent, in the sorted-key order of the SortedList, using the
            // rows and count gathered above.
            foreach (string key in tabDict.Keys)
            {
                var oldRait = (object[])tabDict[key];

                var parentTable = (ISqlObject) oldRait[1];
                var builder1 = new StringBuilder(Templates.Instance["triggers_on.htm"]);

                builder1.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
                builder1.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
                builder1.Replace("<!--OWNERNAME-->", Database.UseSchema == true ? "Schema" : "Owner");
                builder1.Replace("<!--PARENT_NAME-->", parentTable.Name);

                builder1.Replace("<!--ROW_LIST-->", oldRait[0].ToString());
                builder1.Replace("<!--TOTAL_ROWS-->", oldRait[2].ToString());

                // Tables are written as Tables\triggers_<parent id>.htm. Any other parent class
                // goes under Views with the same file name.
                if (parentTable.ObjectClass == SqlObjClass.Table)
                {
                    var topBottomContent1 = new TopBottomContent(Database.DatabaseInfo.ServerName,
                                                                 Database.DatabaseInfo.DatabaseName,
                                                                 SqlObjectUtil.GetObjectTypeString(
                                                                     ObjectType.Trigger),
                                                                 string.Empty,
                                                                 string.Empty);
                    files.WriteResultFile(
                                files.GetDbPath("Tables" + "\\"+"triggers_" + parentTable.Id + ".htm"),
                                                builder1.ToString(), topBottomContent1);
                }
                else
                {
                    var topBottomContent2 = new TopBottomContent(Database.DatabaseInfo.ServerName,
                                                                 Database.DatabaseInfo.DatabaseName,
                                                                 SqlObjectUtil.GetObjectTypeString(
                                                                     ObjectType.Trigger),
                                                                 string.Empty,
                                                                 string.Empty);
                    files.WriteResultFile(
                                files.GetDbPath("Views" + "\\" + "triggers_" + parentTable.Id + ".htm"),
                                                builder1.ToString(), topBottomContent2);
                }

            }

            builder.Append(builderForTab);

            // Closes the Enter left open by the last loop pass, or the one opened before the loop
            // when no trigger was analyzable.
            HtmlFilesRelations.Instance.Leave();

            documentString.Replace("<!--ROW_LIST-->", builder.ToString());

            // The TOC root links to the overall triggers.htm that is written at the end of this
            // method.
            toc.MakeRoot("Triggers", "2000Triggers", files.GetDbUrl("triggers.htm"), ObjectType.Trigger);
            documentString.Replace("<!--TOTAL_ROWS-->", (countedTriggers).ToString(CultureInfo.CurrentCulture));
            // The empty or non-empty variant of the TRIGGERS block is chosen from the count. The
            // block is removed completely only when empty sections are not shown.
            HtmlHelper.SelectBlock(documentString, "TRIGGERS", countedTriggers == 0);
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(documentString, "TRIGGERS", countedTriggers == 0);

            documentString.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            documentString.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));


            documentString.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
            documentString.Replace("<!--HREF_VIEWS-->", HtmlHelper.MakeOptionalHref("views.htm", "Views", options));
            documentString.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            var topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                                                        Database.DatabaseInfo.DatabaseName,
                                                        SqlObjectUtil.GetObjectTypeString(ObjectType.Trigger),
                                                        string.Empty,
                                                        string.Empty);
            files.WriteResultFile(files.GetDbPath("triggers.htm"), documentString.ToString(), topBottomContent);
            Logger.Info("Documenting TriggerCollection finished successfully.");
         }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
             return string.Empty;
        }

        /// <summary>
        /// Builds the triggers list for one owner from the given content tree, writes it under a
        /// per-owner file name, and returns that file name.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            var documentString = new StringBuilder(Templates.Instance["triggers.htm"]);
            documentString.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            documentString.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            documentString.Replace("<!--OWNERNAME-->", Database.UseSchema == true ? "Schema" : "Owner");

            Utilities.MakeContentTable(documentString, tree, "TRIGGERS");
             
            documentString.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
            documentString.Replace("<!--HREF_VIEWS-->", HtmlHelper.MakeOptionalHref("views.htm", "Views", options));
            documentString.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            var file = Utilities.GetFileName("triggers.htm", owner, "owner");
            var path = files.GetDbPath(file);

            // Unlike the other pages, this header and footer carry no object type.
            var topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty);

            files.WriteResultFile(path, documentString.ToString(), topBottomContent);
            return file;
        }
        
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }   
        #endregion

        #region metadata
        /// <summary>
        /// The base class loads the collection first. Afterwards each trigger's IsInsteadOf is set,
        /// which Documenting and GetTriggerString both read.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
            Logger.Info("Loading TriggerCollection metadata started.");
            base.ReloadMetadata(db, objects, status);

			status.InitPartial(Count);
			foreach (Trigger trigger in this)
			{
                // The display name is the last dot-separated part of the key. For example,
                // "dbo.trg_Audit" is shown as "trg_Audit".
                string[] parts = trigger.Key.Split(new char[] { '.' });
                string name = parts[parts.Length - 1];

                status.NextPartial(true, string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, name));

                if (status.StopProcess)
					throw new UserBrokenProcessException();

                // The flag is queried only on servers newer than SQL 2000 and only against a live
                // database. In every other case it is false.
                if (Database.ServerCompatibilityLevel > SqlVersion.Sql2000 && Database.IsLive())
				{
                    try
					{
                        if(!db.Connected)
                        {
                            // Connecting and querying both take the shared DbMutex, so other
                            // threads using it are serialized around this connection.
                            lock (Helpers.DbMutex.Mutex)
                            {
                                db.Connect();
                            }
                        }

					    var x = string.Format(CultureInfo.InvariantCulture, "SELECT OBJECTPROPERTY({0},'ExecIsInsteadOfTrigger')", trigger.Obj.Id);
                        lock (Helpers.DbMutex.Mutex)
                        {
                            // The scalar result is converted to Int32 and then to bool, so 1 gives
                            // true and 0 gives false.
                            trigger.IsInsteadOf = Convert.ToBoolean(Convert.ToInt32(db.ExecuteScalar(x), CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        }
					}
					catch(Exception ex)
					{
						Logger.Exception(ex);
						// Any failure, whether connecting, querying or converting, is logged and
						// leaves the trigger marked as not instead-of, and the loop continues.
						trigger.IsInsteadOf = false;
					}
				}
				else
					trigger.IsInsteadOf = false;
			} 
            Logger.Info("Loading TriggerCollection metadata finished successfully.");
		}
        #endregion
    }
}
