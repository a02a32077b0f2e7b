/*
 * Documents one folder of a Reporting Services server as a help-file page. The constructor
 * connects to the server with Windows Negotiate credentials, reads the catalog items under the
 * given folder path and sorts them into four typed lists. Document then fills the folder template
 * and adds a table-of-contents node and an index entry. It then hands that node to the helper
 * methods, which list and document subfolders, reports, shared datasets and shared data sources in
 * that order. Each helper fills its own placeholders in the shared folder page, and the finished
 * page is written last.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader;
using SSRSLoader.CatalogItems;
using SSRSLoader.Enums;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems
{
	/// <summary>
	/// Represents a server folder whose child catalog items are loaded once, at construction, and
	/// kept in the four lists below for the documenting pass.
	/// </summary>
	public class SsrsServerFolder : SsrsItem
	{
		#region Properties

		/// <summary>
		/// Shared data sources found directly in the folder; InitReportingItems fills it only with
		/// DataSourceItem instances, which GetSharedDataSourceByName and DumpSharedDataSources rely
		/// on when they cast.
		/// </summary>
		public List<ReportingItem<IDataSource>> DataSources { get; protected set; }

		public List<ReportingItem<IFolder>> Folders { get; protected set; }

		public List<ReportingItem<IReport>> Reports { get; protected set; }

		public List<ReportingItem<ISharedDataSet>> SharedDataSets { get; protected set; }

		#endregion

		#region Constructor

		public SsrsServerFolder(string pathToServer, string pathToFolder,
			string userName, string password, SsrsInstance parent) : base(SsrsItemType.ServerFolder, parent, pathToServer, pathToFolder, userName, password)
		{
			// The server path must be an absolute URI, or this constructor throws before any
			// connection is made; only its host becomes the displayed name, so a server path with
			// host "reports01" is shown as "reports01".
			Uri uri = new Uri(pathToServer);

			Name = uri.Host;

			// The login is split into a domain part and a user part, and userName is overwritten
			// with the user part before it goes into the credential.
			SsrsItemUtil.SplitSharePointLogin(userName, out string userDomain, out userName);

			// The agent authenticates with Negotiate using the split domain, user and password; it
			// is used only within this constructor and is not stored.
			IAgent client = AgentFactory.Construct(new AgentConfiguration
			{
				Uri = pathToServer,
				WindowsCredential =
				{
					AuthMethod = AuthMethod.Negotiate,
					UserDomain = userDomain,
					UserName = userName,
					UserPassword = password,
				}
			});

			// Enumerates the root catalog items and discards the result; nothing here reads the
			// root items themselves.
			client.RootCatalogItems.Any();

			// All four lists must exist before InitReportingItems runs, because it only adds to
			// them.
			Folders = new List<ReportingItem<IFolder>>();
			DataSources = new List<ReportingItem<IDataSource>>();
			SharedDataSets = new List<ReportingItem<ISharedDataSet>>();
			Reports = new List<ReportingItem<IReport>>();
			InitReportingItems(client, pathToFolder);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes the folder page and registers it in the table of contents and index before the
		/// helpers run, so that their Reports, Datasets and Datasources nodes become children of
		/// this folder's node.
		/// </summary>
		public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
			ChmTocNode parentNode, ChmIndex index)
		{
			StringBuilder output = new StringBuilder(Templates.Instance["ssrs_folder.htm"]);
			output.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			output.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			output.Replace("<!--NAMEHEADER-->", Name);

			ChmTocNode node = new ChmTocNode(Name, string.Empty)
			{
				File = GetRefer(true)
			};

			index.AddElement(Name, node.File);
			parentNode.AddChildNode(node);

			// Each helper replaces its own placeholders in the same builder, so the page is only
			// complete after all five calls; if an option turns a section off, its placeholders
			// are left in the template.
			DumpProperties(output);
			DumpSubFolders(output, files, docOptions, statusReporting, node, index);
			DumpReports(output, files, docOptions, statusReporting, node, index);
			DumpSharedDataSets(output, files, docOptions, statusReporting, node, index);
			DumpSharedDataSources(output, files, docOptions, statusReporting, node, index);

			TopBottomContent topBottom = new TopBottomContent(string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty);

			files.WriteResultFile(Path, output.ToString(), topBottom);
		}

		/// <summary>
		/// Catalog names of shared data sources carry the ".rds" extension, so "Sales" is looked up
		/// as "Sales.rds"; the match is exact and case-sensitive, and the method returns null when
		/// no item matches.
		/// </summary>
		public DataSourceItem GetSharedDataSourceByName(string name)
		{
			string nameWithExtension = name + ".rds";
			return DataSources.FirstOrDefault(e => e.Name == nameWithExtension) as DataSourceItem;
		}

		private void DumpProperties(StringBuilder content)
		{
			StringBuilder myContent = new StringBuilder();

			myContent.Append(HtmlHelper.MakeRow("Full path", ItemUri, true));
			content.Replace("<!--PROPERTY_LIST-->", myContent.ToString());
		}

		/// <summary>
		/// Reports are listed whatever the options say, unlike shared datasets and data sources.
		/// When the folder has reports, a separate reports index page is written and each report is
		/// documented under a "Reports" node. The folder page gets the same rows and count in
		/// either case.
		/// </summary>
		private void DumpReports(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
			ChmTocNode parentNode, ChmIndex index)
		{
			StringBuilder output = new StringBuilder(Templates.Instance["ssrs_reports_index.htm"]);

			int rowCount = 0;
			StringBuilder tableContent = new StringBuilder();

			// With no reports, nothing is written for them: no index page and no node. The folder
			// page gets an empty list and a total of "0", and SelectBlock is told the block is
			// empty.
			if (Reports.Any() == true)
			{
				output.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
				output.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

				// The page name is keyed by this folder's dictionary key plus ".Reports", so each
				// folder gets its own reports index page.
				string myRefFile = Parent.GetObjectPageName(DictKey + ".Reports", "Reports");

				ChmTocNode node = new ChmTocNode("Reports", string.Empty)
				{
					File = SsrsItemUtil.GetRefer(true, myRefFile)
				};

				index.AddElement("Reports", node.File);
				parentNode.AddChildNode(node);

				// Each element is cast to ReportItem; InitReportingItems only ever adds ReportItem
				// to this list.
				foreach (ReportingItems.ReportItem item in Reports)
				{
					StringBuilder tr = new StringBuilder();
					tr.Append("<TR>\n");
					tr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
					tr.Append(HtmlHelper.TableCell(item.Description));
					tr.Append("</TR>\n");

					tableContent.Append(tr);

					rowCount++;

					// The report is documented right after its row is built, so its page and its
					// node under "Reports" follow the order of the list.
					item.Document(files, docOptions, statusReporting, node, index);
				}

				HtmlHelper.SelectBlock(output, "REPORTS", rowCount == 0);
				output.Replace("<!--REPORTS_LIST-->", tableContent.ToString());
				output.Replace("<!--TOTAL_REPORTS-->", rowCount.ToString());

				TopBottomContent topBottom = new TopBottomContent(string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty);

				files.WriteResultFile(SsrsItemUtil.GetRefer(false, myRefFile), output.ToString(), topBottom);
			}

			HtmlHelper.SelectBlock(content, "REPORTS", rowCount == 0);
			content.Replace("<!--REPORTS_LIST-->", tableContent.ToString());
			content.Replace("<!--TOTAL_REPORTS-->", rowCount.ToString());
		}

		/// <summary>
		/// Returns early when shared datasets are turned off in the options, leaving the dataset
		/// placeholders in the folder page unreplaced. Otherwise it works like DumpReports: an
		/// index page plus child pages under a "Datasets" node.
		/// </summary>
		private void DumpSharedDataSets(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
			ChmTocNode parentNode, ChmIndex index)
		{
			if (docOptions.SsrsOptions.SharedDatasets == false)
				return;

			StringBuilder output = new StringBuilder(Templates.Instance["ssrs_datasets_index.htm"]);

			int rowCount = 0;
			StringBuilder tableContent = new StringBuilder();

			if (SharedDataSets.Any())
			{
				output.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
				output.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

				string myRefFile = Parent.GetObjectPageName(DictKey + ".Datasets", "Datasets");

				ChmTocNode node = new ChmTocNode("Datasets", string.Empty)
				{
					File = SsrsItemUtil.GetRefer(true, myRefFile)
				};

				index.AddElement("Datasets", node.File);
				parentNode.AddChildNode(node);

				foreach (DataSetItem item in SharedDataSets)
				{
					StringBuilder tr = new StringBuilder();
					tr.Append("<TR>\n");
					tr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
					// Dataset rows show the parameter count and the name of the shared data source
					// it refers to.
					tr.Append(HtmlHelper.TableCell(item.ParameterCount));
					tr.Append(HtmlHelper.TableCell(item.SharedDataSourceReference));
					tr.Append("</TR>\n");

					tableContent.Append(tr);

					rowCount++;

					item.Document(files, docOptions, statusReporting, node, index);
				}

				HtmlHelper.SelectBlock(output, "DATASETS", rowCount == 0);
				output.Replace("<!--DATASETS_LIST-->", tableContent.ToString());
				output.Replace("<!--TOTAL_DATASETS-->", rowCount.ToString());

				TopBottomContent topBottom = new TopBottomContent(string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty);

				files.WriteResultFile(SsrsItemUtil.GetRefer(false, myRefFile), output.ToString(), topBottom);
			}

			HtmlHelper.SelectBlock(content, "DATASETS", rowCount == 0);
			content.Replace("<!--DATASETS_LIST-->", tableContent.ToString());
			content.Replace("<!--TOTAL_DATASETS-->", rowCount.ToString());
		}

		/// <summary>
		/// Gated by the SharedDataSources option in the same way as datasets, and it builds its
		/// index page under a "Datasources" node.
		/// </summary>
		private void DumpSharedDataSources(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
			ChmTocNode parentNode, ChmIndex index)
		{
			if (docOptions.SsrsOptions.SharedDataSources == false)
				return;

			StringBuilder output = new StringBuilder(Templates.Instance["ssrs_datasource_index.htm"]);

			int rowCount = 0;
			StringBuilder tableContent = new StringBuilder();

			if (DataSources.Any())
			{
				output.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
				output.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

				string myRefFile = Parent.GetObjectPageName(DictKey + ".Datasources", "Datasources");

				ChmTocNode node = new ChmTocNode("Datasources", string.Empty)
				{
					File = SsrsItemUtil.GetRefer(true, myRefFile)
				};

				index.AddElement("Datasources", node.File);
				parentNode.AddChildNode(node);

				foreach (DataSourceItem item in DataSources)
				{
					StringBuilder tr = new StringBuilder();
					tr.Append("<TR>\n");
					tr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
					tr.Append(HtmlHelper.TableCell(item.DataSourceType));
					tr.Append("</TR>\n");

					tableContent.Append(tr);

					rowCount++;

					item.Document(files, docOptions, statusReporting, node, index);
				}

				HtmlHelper.SelectBlock(output, "DATASOURCES", rowCount == 0);
				output.Replace("<!--DATASOURCES_LIST-->", tableContent.ToString());
				output.Replace("<!--TOTAL_DATASOURCES-->", rowCount.ToString());

				TopBottomContent topBottom = new TopBottomContent(string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty);

				files.WriteResultFile(SsrsItemUtil.GetRefer(false, myRefFile), output.ToString(), topBottom);
			}

			HtmlHelper.SelectBlock(content, "DATASOURCES", rowCount == 0);
			content.Replace("<!--DATASOURCES_LIST-->", tableContent.ToString());
			content.Replace("<!--TOTAL_DATASOURCES-->", rowCount.ToString());
		}

		/// <summary>
		/// Subfolders have no option gate and no separate index page. Each one is documented
		/// directly under this folder's node, so recursion through FolderItem builds the nested
		/// tree.
		/// </summary>
		private void DumpSubFolders(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
			ChmTocNode parentNode, ChmIndex index)
		{
			int rowCount = 0;
			StringBuilder tableContent = new StringBuilder();

			foreach (FolderItem item in Folders)
			{
				StringBuilder tr = new StringBuilder();
				tr.Append("<TR>\n");
				tr.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
				// Each row shows the subfolder's counts of reports, shared datasets and shared
				// data sources.
				tr.Append(HtmlHelper.TableCell(item.ReportsCount));
				tr.Append(HtmlHelper.TableCell(item.SharedDataSetsCount));
				tr.Append(HtmlHelper.TableCell(item.SharedDataSourcesCount));
				tr.Append("</TR>\n");

				tableContent.Append(tr);

				rowCount++;

				item.Document(files, docOptions, statusReporting, parentNode, index);
			}

			HtmlHelper.SelectBlock(content, "SUBFOLDERS", rowCount == 0);
			content.Replace("<!--SUBFOLDERS_LIST-->", tableContent.ToString());
			content.Replace("<!--TOTAL_SUBFOLDERS-->", rowCount.ToString());
		}

		/// <summary>
		/// Sorts the folder's catalog items by their concrete type and keeps the agent's order
		/// within each list; items of any other type are skipped. Each wrapper gets this folder as
		/// its parent and null for its third argument.
		/// </summary>
		private void InitReportingItems(IAgent agent, string pathToFolder)
		{
			foreach (ICatalogItem item in agent.GetCatalogItemsByPath(pathToFolder))
			{
				if (item is Folder folder)
				{
					Folders.Add(new FolderItem(folder, this, null));
				}
				else if (item is DataSource dataSource)
				{
					DataSources.Add(new DataSourceItem(dataSource, this, null));
				}
				else if (item is Report report)
				{
					Reports.Add(new ReportItem(report, this, null));
				}
				else if (item is SharedDataSet sharedDataSet)
				{
					SharedDataSets.Add(new DataSetItem(sharedDataSet, this, null));
				}
			}
		}

		#endregion
	}
}
