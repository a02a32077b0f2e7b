/*
 * Generates the HTML help pages for database certificates and for contracts, together with the
 * list pages that link them. Each object class registers its option checkboxes once per DictKey in
 * the shared DbObjectOptionCollection, and IsChecked reads them back by enum name. Each object's
 * Documenting fills an HTML template by replacing placeholder comments, adds index entries and
 * writes the page. Each collection's Documenting walks the analyzable items in name order and
 * reports progress. For each item it builds a list row, calls that item's Documenting between
 * HtmlFilesRelations Enter and Leave, then adds the row to the TOC. Only after every item has been
 * processed does it create the TOC root and write the list page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	/// <summary>
	/// Certificates
	/// </summary>
	public class Certificate : SqlDatabaseObject
	{
		#region Constructors
		/// <summary>
		/// Constructors
		/// </summary>
		/// <param name="database">SQL database object</param>
		/// <param name="obj">SqlObject</param>
		public Certificate(BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
			: base(database, obj)
		{
			// Registration happens only for the first certificate constructed with this DictKey.
			// Later certificates reuse that list, so the CertificateOptions values read on first
			// construction govern every later IsChecked call for the key.
			if (!DbObjectOptionCollection.Contains(this.DictKey))
			{
				List<DbObjectOption> oneDbObjectOptionList = new List<DbObjectOption>();
				DumpCertificateOptions opt = this.m_database.CommonOptions.DbOptions.CertificateOptions;
				DbObjectOption option;

				// An option is built for every enum value, but the switch sets any value without a
				// case to null and it is skipped. A new CertificateOptionTypes member therefore
				// gets no entry in the list unless a case is added here.
				foreach (CertificateOptionTypes d in Enum.GetValues(typeof(CertificateOptionTypes)))
				{
					option = new DbObjectOption();
					// The option is stored under the enum's ToString name, which is the same
					// string IsChecked looks up, so the two must stay in step.
					option.Name = d.ToString();
					option.Checked = true;

					switch (d)
					{
						case CertificateOptionTypes.ExtendedProperties:
							option.Checked = opt.ExtendedProperties;
							option.Display = GuiStrings.ExtendedProperties;
							break;
						case CertificateOptionTypes.Permissions:
							option.Checked = opt.Permissions;
							option.Display = GuiStrings.PerMissions;
							break;
						case CertificateOptionTypes.Properties:
							option.Checked = opt.Properties;
							option.Display = GuiStrings.Properties;
							break;

						default: option = null; break;
					}
					if (option != null) { oneDbObjectOptionList.Add(option); }
				}
				// Adds the whole list under this object's DictKey; the Contains check above keeps
				// this from running a second time for the same key.
				DbObjectOptionCollection.Add(this.DictKey, oneDbObjectOptionList);
			}
		}
		#endregion


		#region Base Class Overrides
		/// <summary>
		/// Returns permission set
		/// </summary>
		public override PermissionObjectSet PermissionSet
		{
			// Thirteen positional flags are passed to SetCheck; Contract passes the identical
			// pattern, so changing one position here affects only certificates.
			get { return PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, true, true, true, false, false, false); }
		}

		/// <summary>
		/// Documents sql certificates
		/// </summary>
		/// <param name="options">DocOptions</param>
		/// <param name="files">DocFiles</param>
		/// <param name="index">ChmIndex</param>
		/// <param name="glossary">Glossary</param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			// The as cast yields null when Obj is not a Sql2005Certificate; the owner row below
			// checks for that before reading OwningPrincipal.
			Sql2005Certificate oneCert = this.Obj as Sql2005Certificate;

			StringBuilder sbApp = new StringBuilder(Templates.Instance["Certificate.htm"]);

			sbApp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sbApp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sbApp.Replace("<!--NAME-->", ObjectName(this.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            sbApp.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            string pagePath = this.Url;
			string path = this.Path;

			// The extended property text is fetched with the ExtendedProperties option state and
			// placed by PrepareMainExtPropertyString. The block holding it is hidden further down
			// when either the global ExtProperties switch or this option is off.
			string extProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(CertificateOptionTypes.ExtendedProperties));
			HtmlHelper.PrepareMainExtPropertyString(sbApp, extProp, files, true);

			// Index children are added between AddStartChild and AddLastChild, and each anchor
			// must exist in Certificate.htm. The properties and permissions entries follow the
			// same checks that later hide their blocks, so unchecking Properties removes both the
			// entry and the PROPERTIES block.
			index.AddElement(Name + " certificate", pagePath);
			index.AddStartChild();
			if (IsChecked(CertificateOptionTypes.Properties))
			{
				index.AddElement("properties", pagePath + "#properties");
			}
			if (options.DbOptions.PerformanceIntensive.Dependencies)
			{
				index.AddElement("dependencies", pagePath + "#dependencies");
			}
			if (IsChecked(CertificateOptionTypes.Permissions))
			{
				index.AddElement("permissions", pagePath + "#permissions");
			}
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				index.AddElement("ddl", pagePath + "#ddl");
			}
			index.AddLastChild();

			//property
			StringBuilder sbPropertiesData = new StringBuilder();
			// The Name row always comes first. The Owner row is added only when the scripting
			// object and its owning principal are present, and the owner is rendered as a link.
			sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Name&nbsp;", this.Name }));
			if (oneCert != null && oneCert.OwningPrincipal != null)
			{
				sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Owner&nbsp;", HtmlHelper.MakeObjectHrefByScriptingObject(oneCert.OwningPrincipal, this.m_database, options.DbOptions.OptionalItems.ShowDefaultOwner) }));
			}

            sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Is&nbsp;active&nbsp;for&nbsp;begin&nbsp;dialog&nbsp;", HtmlHelper.MakeBoolImageString(oneCert.IsActiveForBeginDialog) }));
			sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;ID&nbsp;", oneCert.Id.ToString(CultureInfo.CurrentCulture) }));
			sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Subject&nbsp;", oneCert.Subject }));

			// A date equal to default(DateTime), which is DateTime.MinValue, is treated as not set
			// and its row is left out; expiry date is handled the same way below.
			if (oneCert.StartDate != default(DateTime))
			{
				sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Start&nbsp;date&nbsp;", DocAppOptions.Instance.FormatDate(oneCert.StartDate) }));
			}

			if (oneCert.ExpiryDate != default(DateTime))
			{
				sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Expiry&nbsp;date&nbsp;", DocAppOptions.Instance.FormatDate(oneCert.ExpiryDate) }));
			}

			// The stored private key encryption type is shown through
			// SqlObjectUtil.KeyEncryptionTypeDescription rather than as its raw value.
			sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Key&nbsp;encryption&nbsp;type&nbsp;", SqlObjectUtil.KeyEncryptionTypeDescription(oneCert.PvtKeyEncryptionType) }));

			// All property rows are inserted in one replace once the builder is complete, so the
			// row order here is the order shown on the page.
			sbApp.Replace("<!--PROPERTIESDATA-->", sbPropertiesData.ToString());

			//dependencies
			var dependencies = GetDependencies(files);
			sbApp.Replace("<!--DEPENDENCIES-->", dependencies);

			// Permission HTML is built using the Permissions option, and the PERMISSIONS block is
			// also removed further down when that option is unchecked.
			string fullObjPermissions = GetFullObjectPermissions(IsChecked(CertificateOptionTypes.Permissions), files, options);
			sbApp.Replace("<!--PERMISSIONS-->", fullObjPermissions);

			HtmlHelper.ReplaceExtParametersTemplate(sbApp);


			// Block switches run last, after every placeholder has been filled. DDL and
			// CUSTOM_TAGS are passed true unconditionally, so both blocks are hidden on every
			// certificate page whatever the Ddl option says.
			HtmlHelper.DisableBlock(sbApp, "PROPERTIES", !IsChecked(CertificateOptionTypes.Properties));
			HtmlHelper.DisableBlock(sbApp, "PERMISSIONS", !IsChecked(CertificateOptionTypes.Permissions));
			HtmlHelper.DisableBlock(sbApp, "DDL", true);
			HtmlHelper.DisableBlock(sbApp, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(CertificateOptionTypes.ExtendedProperties));
			HtmlHelper.DisableBlock(sbApp, "CUSTOM_TAGS", true);

			// The header and footer carry server name, database name and the type label from
			// GetObjectTypeString, with the certificate name as the final part.
			TopBottomContent topBottom = new TopBottomContent(m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(this.Type), String.Empty, this.Name);

			files.WriteResultFile(path, sbApp.ToString(), topBottom);
		}

		/// <summary>
		/// Looks the option up by the enum's name under this object's DictKey, so it reflects the
		/// list registered by the first certificate constructed.
		/// </summary>
		bool IsChecked(CertificateOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(this.DictKey, option.ToString());
		}
		#endregion
	}

	/// <summary>
	/// Certificates
	/// </summary>
	public class CertificateCollection : ScriptingBaseCollection<Certificate>
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="db">SqlDatabase</param>
		public CertificateCollection(BaseDocDatabase db)
			: base(db) { }
		#endregion

		#region Properties
		/// <summary>
		/// Documenting string
		/// </summary>
		public override string DocumentingString
		{
			get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingCertificates); }
		}
		/// <summary>
		/// Property indicates if objects are grouped by file group
		/// </summary>
		public override bool GroupedByFg
		{
			get { return false; }
		}
		/// <summary>
		/// Property indicates if objects are grouped by partition scheme
		/// </summary>
		public override bool GroupedByPs
		{
			get { return false; }
		}
		/// <summary>
		/// Schema-based or not (Sql2000Objects etc)
		/// </summary>
		public override bool IsSchemaBased
		{
			get { return true; }
		}
		/// <summary>
		/// Reloading string
		/// </summary>
		public override string ReloadingString
		{
			get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.ReloadingCertificates); }
		}
		/// <summary>
		/// Returns sql compatibility level from at the version this object starts
		/// </summary>
		public override SqlVersion StartCompatibility
		{
			get { return SqlVersion.SqlAzureV12; }
		}
		/// <summary>
		/// Type
		/// </summary>
		public override ObjectType Type
		{
			get { return ObjectType.Certificate; }
		}
		#endregion

		#region Base Class Overrides
		/// <summary>
		/// Documents collection of certificates
		/// </summary>
		/// <param name="options">DocOptions</param>
		/// <param name="files">DocFiles</param>
		/// <param name="status">StatusReporting</param>
		/// <param name="toc">ChmToc</param>
		/// <param name="index">ChmIndex</param>
		/// <param name="glossary">Glossary</param>
		public override void Documenting(DocOptions options, DocFiles files,
			StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
			Logger.Info("Documenting CertificateCollection started.");

			string href = string.Empty;
			string row;
			int total = 0;

			StringBuilder sbApp = new StringBuilder(Templates.Instance["Certificates.htm"]);
			sbApp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sbApp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

			// The progress total is counted with the same Analyzable filter as the loop below.
			// NextPartial is therefore called exactly as many times as InitPartial was told.
			int analyzableObjectsCount = this.Cast<Certificate>().Count(k => k.Analyzable);
			status.InitPartial(analyzableObjectsCount);

			// Sorting by Name fixes the order of rows on the list page and the order in which
			// pages, index entries and TOC entries are produced.
			foreach (Certificate cert in from cert in this.Cast<Certificate>()
											   where cert.Analyzable
											   orderby cert.Name
											   select cert)
			{
				// Progress is advanced before the stop check. When the user stops,
				// UserBrokenProcessException leaves the loop, so Certificates.htm is not written,
				// but pages already written for earlier certificates remain.
				status.NextPartial(false, SqlDatabaseObject.ObjectName(cert.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
				if (status.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				// Each row holds one link cell. The same row string is appended to the list page
				// and passed to toc.AddObject.
				row = "<TR>\n";
				row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(cert, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(cert.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
				row += "</TR>\n";

				href += row;

				// Enter and Leave on the shared HtmlFilesRelations instance bracket the generation
				// of each certificate's own page.
				HtmlFilesRelations.Instance.Enter();
				cert.Documenting(options, files, index, glossary);
				HtmlFilesRelations.Instance.Leave();

				// The owning principal name from the scripting object is passed as the owner
				// argument of the TOC entry.
				Sql2005Certificate cData = cert.Obj as Sql2005Certificate;
				toc.AddObject(cert.Name, cert.Url, String.Empty, string.Empty, cData.OwningPrincipalName, ObjectType.Certificate, row);

				total++;
			}

			sbApp.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			// MakeRoot is called only after every AddObject call, with the list page URL from
			// GetDbUrl.
			toc.MakeRoot("Certificates", "2005Certificates", files.GetDbUrl("Certificates.htm"), ObjectType.Certificate);
			sbApp.Replace("<!--ROW_LIST-->", href);
			sbApp.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));


			// With zero certificates SelectBlock is told the list is empty. The block is then
			// removed only when ShowEmptySections is false; when it is true, the block stays with
			// an empty row list and a total of 0.
			HtmlHelper.SelectBlock(sbApp, "CERTIFICATES", total == 0);
			if (!options.ShowEmptySections)
			{
				HtmlHelper.DisableBlock(sbApp, "CERTIFICATES", total == 0);
			}

			// The list page goes to the database folder under the fixed name Certificates.htm, the
			// same name that GetDbUrl used for the TOC root.
			files.WriteResultFile(files.GetDbPath("Certificates.htm"), sbApp.ToString(), new TopBottomContent(this.Database.DatabaseInfo.ServerName, this.Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Certificate), String.Empty, String.Empty));

			Logger.Info("Documenting CertificateCollection finished successfully.");
		}

		/// <summary>
		/// Page by file group
		/// </summary>
		/// <param name="tree">ChmTocNode</param>
		/// <param name="options">DocOptions</param>
		/// <param name="owner">string</param>
		/// <param name="files">DocFiles</param>
		/// <returns>string</returns>
		public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			// No per file group page is produced for certificates; callers receive an empty file
			// name.
			return String.Empty;
		}

		/// <summary>
		/// Page by owner
		/// </summary>
		/// <param name="tree">ChmTocNode</param>
		/// <param name="options">DocOptions</param>
		/// <param name="owner">string</param>
		/// <param name="files">DocFiles</param>
		/// <returns>string</returns>
		public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			// Builds a certificates page for a single owner from an already built TOC subtree
			// instead of from the collection itself.
			StringBuilder sbApp = new StringBuilder(Templates.Instance["Certificates.htm"]);
			sbApp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sbApp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

			// The column header reads Schema or Owner depending on whether the database uses
			// schemas.
			sbApp.Replace("<!--OWNERNAME-->", this.Database.UseSchema ? "Schema" : "Owner");
			Utilities.MakeContentTable(sbApp, tree, "CERTIFICATES");

			sbApp.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			// The file name is derived from Certificates.htm plus the owner and an "owner" marker,
			// so each owner gets its own page.
			string fName = Utilities.GetFileName("Certificates.htm", owner, "owner");
			string path = files.GetDbPath(fName);
			TopBottomContent topBottom = new TopBottomContent(this.Database.DatabaseInfo.ServerName, this.Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty);
			files.WriteResultFile(path, sbApp.ToString(), topBottom);
			// Returns the bare file name rather than the full path written above, which is the
			// form a caller can use as a page link.
			return fName;
		}

		/// <summary>
		/// Page by partition scheme
		/// </summary>
		/// <param name="tree">ChmTocNode</param>
		/// <param name="options">DocOptions</param>
		/// <param name="owner">string</param>
		/// <param name="files">DocFiles</param>
		/// <returns>string</returns>
		public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			// No per partition scheme page is produced for certificates.
			return String.Empty;
		}
		#endregion
	}

	/// <summary>
	/// Contracts
	/// </summary>
	public class Contract : SqlDatabaseObject
	{
		#region Constructors
		/// <summary>
		/// Constructors
		/// </summary>
		/// <param name="database">SQL database object</param>
		/// <param name="obj">SqlObject</param>
		public Contract(BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
			: base(database, obj)
		{
			// Same once-per-DictKey registration as for certificates, reading the ContractOptions
			// settings. Enum values with no case are dropped by the null check.
			if (!DbObjectOptionCollection.Contains(this.DictKey))
			{
				List<DbObjectOption> oneDbObjectOptionList = new List<DbObjectOption>();
				DumpContractOptions opt = this.m_database.CommonOptions.DbOptions.ContractOptions;
				DbObjectOption option;

				foreach (ContractOptionTypes d in Enum.GetValues(typeof(ContractOptionTypes)))
				{
					option = new DbObjectOption();
					option.Name = d.ToString();
					option.Checked = true;

					switch (d)
					{
						case ContractOptionTypes.ExtendedProperties:
							option.Checked = opt.ExtendedProperties;
							option.Display = GuiStrings.ExtendedProperties;
							break;
						case ContractOptionTypes.Permissions:
							option.Checked = opt.Permissions;
							option.Display = GuiStrings.PerMissions;
							break;
						case ContractOptionTypes.Properties:
							option.Checked = opt.Properties;
							option.Display = GuiStrings.Properties;
							break;

						default: option = null; break;
					}
					if (option != null) { oneDbObjectOptionList.Add(option); }
				}
				DbObjectOptionCollection.Add(this.DictKey, oneDbObjectOptionList);
			}
		}
		#endregion

		#region Base Class Overrides
		/// <summary>
		/// Returns permission set
		/// </summary>
		public override PermissionObjectSet PermissionSet
		{
			// Uses the same thirteen positional flags as Certificate.PermissionSet.
			get { return PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, true, true, true, false, false, false); }
		}

		/// <summary>
		/// Documents sql contracts
		/// </summary>
		/// <param name="options">DocOptions</param>
		/// <param name="files">DocFiles</param>
		/// <param name="index">ChmIndex</param>
		/// <param name="glossary">Glossary</param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			// The scripting data must be a Sql2005Contract; its owner, ID and message type list
			// feed the page.
			Sql2005Contract oneContr = this.Obj as Sql2005Contract;

			StringBuilder sbApp = new StringBuilder(Templates.Instance["Contract.htm"]);

			sbApp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sbApp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sbApp.Replace("<!--NAME-->", ObjectName(this.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            sbApp.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            string pagePath = this.Url;
			string path = this.Path;

			// The extended property is fetched with the ExtendedProperties option state, as for
			// certificates, and the block is hidden later by the same two-switch rule.
			string extProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(ContractOptionTypes.ExtendedProperties));
			HtmlHelper.PrepareMainExtPropertyString(sbApp, extProp, files, true);

			// Each index child anchor must exist in Contract.htm, and each child is added only
			// when its option or performance setting is on.
			index.AddElement(Name + " message type", pagePath);
			index.AddStartChild();
			if (IsChecked(ContractOptionTypes.Properties))
			{
				index.AddElement("properties", pagePath + "#properties");
			}
			if (options.DbOptions.PerformanceIntensive.Dependencies)
			{
				index.AddElement("dependencies", pagePath + "#dependencies");
			}
			if (IsChecked(ContractOptionTypes.Permissions))
			{
				index.AddElement("permissions", pagePath + "#permissions");
			}
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				index.AddElement("ddl", pagePath + "#ddl");
			}
			index.AddLastChild();

			//property
			StringBuilder sbPropertiesData = new StringBuilder();
			// Name always comes first, then Owner when an owning principal exists, then the ID.
			sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Name&nbsp;", this.Name }));
			if (oneContr.OwningPrincipal != null)
			{
				string owner = HtmlHelper.MakeObjectHrefByScriptingObject(oneContr.OwningPrincipal, this.m_database, options.DbOptions.OptionalItems.ShowDefaultOwner);
				sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Owner&nbsp;", owner }));
			}

			sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;ID&nbsp;", oneContr.Id.ToString(CultureInfo.CurrentCulture) }));

			sbApp.Replace("<!--PROPERTIESDATA-->", sbPropertiesData.ToString());

			//Message Types
			sbPropertiesData = new StringBuilder();
			// Each message type produces one row: a link to the message type's own page and the
			// SentByStatement text of that pairing.
			foreach (Sql2005MessageTypeInContract mti in oneContr.MessageTypes)
			{
				sbPropertiesData.Append(HtmlHelper.MakeRow(new string[] { HtmlHelper.MakeObjectHrefByScriptingObject(mti.MessageType, this.m_database, options.DbOptions.OptionalItems.ShowDefaultOwner), mti.SentByStatement }));
			}
			sbApp.Replace("<!--MESSAGETYPES-->", sbPropertiesData.ToString());

			//dependencies
			var dependencies = GetDependencies(files);
			sbApp.Replace("<!--DEPENDENCIES-->", dependencies);

			// Contracts fill extension placeholders through ReplaceExtTemplate with options and
			// files, whereas certificates call only ReplaceExtParametersTemplate.
			ReplaceExtTemplate(sbApp, options, files);

			// The DDL text is always produced here. When it comes back empty, "NA" is coloured and
			// shown instead of an empty code block.
			string objDDL = GetObjectDdl(options);

			if (objDDL.Length == 0)
			{
				objDDL = "NA";
			}
			sbApp.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(objDDL)));

			string fullObjPermissions = GetFullObjectPermissions(IsChecked(ContractOptionTypes.Permissions), files, options);
			sbApp.Replace("<!--PERMISSIONS-->", fullObjPermissions);

			HtmlHelper.ReplaceExtParametersTemplate(sbApp);

			HtmlHelper.DisableBlock(sbApp, "PROPERTIES", !IsChecked(ContractOptionTypes.Properties));
			HtmlHelper.DisableBlock(sbApp, "PERMISSIONS", !IsChecked(ContractOptionTypes.Permissions));
			// Unlike certificates, the DDL block stays visible whenever the performance intensive
			// Ddl option is on.
			HtmlHelper.DisableBlock(sbApp, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
			HtmlHelper.DisableBlock(sbApp, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(ContractOptionTypes.ExtendedProperties));
			HtmlHelper.DisableBlock(sbApp, "CUSTOM_TAGS", true);

			// The MESSAGETYPES block is removed only when ShowEmptySections is false and there are
			// no message type rows. A contract with no message types shows an empty section only
			// when empty sections are enabled.
			HtmlHelper.DisableBlock(sbApp, "MESSAGETYPES", !options.ShowEmptySections && sbPropertiesData.Length == 0);

			// This header and footer use the Server and Database properties, rather than the
			// DatabaseInfo names used by the certificate page.
			files.WriteResultFile(path, sbApp.ToString(), new TopBottomContent(this.Server, this.Database, SqlObjectUtil.GetObjectTypeString(Type), String.Empty, Name));
		}

		/// <summary>
		/// Looks the option up by the enum's name under the DictKey registered in the constructor.
		/// </summary>
		bool IsChecked(ContractOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(this.DictKey, option.ToString());
		}
		#endregion
	}

	/// <summary>
	/// Collection of contracts
	/// </summary>
	public class ContractCollection : ScriptingBaseCollection<Contract>
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="db">SqlDatabase</param>
		public ContractCollection(BaseDocDatabase db)
			: base(db) { }
		#endregion

		#region Properties
		/// <summary>
		/// Documenting string
		/// </summary>
		public override string DocumentingString
		{
			get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingContracts); }
		}
		/// <summary>
		/// Property indicates if objects are grouped by file group
		/// </summary>
		public override bool GroupedByFg
		{
			get { return false; }
		}
		/// <summary>
		/// Property indicates if objects are grouped by partition scheme
		/// </summary>
		public override bool GroupedByPs
		{
			get { return false; }
		}
		/// <summary>
		/// Schema-based or not (Sql2000Objects etc)
		/// </summary>
		public override bool IsSchemaBased
		{
			// Contracts are reported as not schema based, while certificates report true.
			get { return false; }
		}
		/// <summary>
		/// Reloading string
		/// </summary>
		public override string ReloadingString
		{
			get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.ReloadingContracts); }
		}
		/// <summary>
		/// Gets SQL objects start compatibility version
		/// </summary>
		public override SqlVersion StartCompatibility
		{
			get { return SqlVersion.Sql2005; }
		}
		/// <summary>
		/// Type
		/// </summary>
		public override ObjectType Type
		{
			get { return ObjectType.Contract; }
		}
		#endregion

		#region Base Class Overrides
		/// <summary>
		/// Documents collection of contracts
		/// </summary>
		/// <param name="options">DocOptions</param>
		/// <param name="files">DocFiles</param>
		/// <param name="status">StatusReporting</param>
		/// <param name="toc">ChmToc</param>
		/// <param name="index">ChmIndex</param>
		/// <param name="glossary">Glossary</param>
		public override void Documenting(DocOptions options, DocFiles files,
			StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
			Logger.Info("Documenting ContractCollection started.");

			string href = String.Empty;
			string extProp;
			string row;
			int total = 0;

			StringBuilder sbApp = new StringBuilder(Templates.Instance["Contracts.htm"]);
			sbApp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sbApp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

			// The progress total uses the same Analyzable filter as the ordered loop, so the
			// counts match.
			int analyzableObjectsCount = this.Cast<Contract>().Count(contract => contract.Analyzable);
			status.InitPartial(analyzableObjectsCount);

			foreach (Contract contr in from contract in this.Cast<Contract>()
													  where contract.Analyzable
													  orderby contract.Name
													  select contract)
			{
				// When the user stops, UserBrokenProcessException is thrown before this contract's
				// row or page is produced, and Contracts.htm is not written.
				status.NextPartial(false, SqlDatabaseObject.ObjectName(contr.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
				if (status.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				row = "<TR>\n";
				row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(contr, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(contr.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));

				//extended property
				extProp = contr.GetExtPropSqlObject(options.DbOptions.ExtPropName);

				// Contract rows have a second cell holding the extended property text, unlike
				// certificate rows, which have a single cell.
				row += HtmlHelper.TableCell(extProp);
				row += "</TR>\n";

				href += row;

				HtmlFilesRelations.Instance.Enter();
				// Each contract's page is generated between Enter and Leave on the shared
				// HtmlFilesRelations instance, in name order.
				contr.Documenting(options, files, index, glossary);
				HtmlFilesRelations.Instance.Leave();

				// The TOC entry for a contract carries no owner, in contrast to certificates,
				// which pass the owning principal name.
				toc.AddObject(contr.Name, contr.Url, String.Empty, string.Empty, string.Empty, ObjectType.Contract, row);

				total++;
			}

			sbApp.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			// The TOC root is created once, after every contract has been added, pointing at
			// Contracts.htm.
			toc.MakeRoot("Contracts", "2005Contracts", files.GetDbUrl("Contracts.htm"), ObjectType.Contract);
			sbApp.Replace("<!--ROW_LIST-->", href);
			sbApp.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));


			// As with certificates, an empty list is marked by SelectBlock, and the CONTRACTS
			// block is removed only when ShowEmptySections is false.
			HtmlHelper.SelectBlock(sbApp, "CONTRACTS", total == 0);
			if (!options.ShowEmptySections)
			{
				HtmlHelper.DisableBlock(sbApp, "CONTRACTS", total == 0);
			}

			files.WriteResultFile(files.GetDbPath("Contracts.htm"), sbApp.ToString(), new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Contract), String.Empty, String.Empty));
			Logger.Info("Documenting ContractCollection finished successfully.");
		}

		/// <summary>
		/// Page by file group
		/// </summary>
		/// <param name="tree">ChmTocNode</param>
		/// <param name="options">DocOptions</param>
		/// <param name="owner">string</param>
		/// <param name="files">DocFiles</param>
		/// <returns>string</returns>
		public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			// No grouped pages are produced for contracts; the three paging overrides return an
			// empty file name.
			return string.Empty;
		}

		/// <summary>
		/// Page by owner
		/// </summary>
		/// <param name="tree">ChmTocNode</param>
		/// <param name="options">DocOptions</param>
		/// <param name="owner">string</param>
		/// <param name="files">DocFiles</param>
		/// <returns>sting</returns>
		public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			return string.Empty;
		}

		/// <summary>
		/// Page by partition scheme
		/// </summary>
		/// <param name="tree">ChmTocNode</param>
		/// <param name="options">DocumentOptions</param>
		/// <param name="owner">string</param>
		/// <param name="files">DocFiles</param>
		/// <returns>string</returns>
		public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			return string.Empty;
		}
		#endregion
	}

}
