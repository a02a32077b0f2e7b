/*
 * Builds the documentation page for one dimension hierarchy from the
 * `ssas_dimension_hierarchy.htm` template. The constructor derives a dotted key from the database,
 * dimension and hierarchy names, and asks the owning server for a page file name. Repeated
 * construction for the same key therefore reuses one page until the server's `Cleanup` clears its
 * map. `Document` fills the template placeholders and registers a TOC node and an index entry. It
 * then writes the property and level tables and saves the file under the path from
 * `GetRefer(false)`. Each level row links to the page of its source attribute, which is looked up
 * through the parent dimension.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Other;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{

	public class SsasDimensionHierarchy : IDocumentableSsasDatabaseObject
	{
		#region Fields

		public const string CollectionName = "Hierarchies";

		#endregion

		#region Constructors

		/// <summary>
		/// `parent` must already reach a `Database` and a `Server`, because the key and page name
		/// are resolved here. The first request for a new key also advances the server's page
		/// counter.
		/// </summary>
		public SsasDimensionHierarchy(SsasDimension parent, HierarchyMetadata meta)
		{
			this.Parent = parent;
			this.Metadata = meta;
			this.Name = Metadata.Name;
			// Example: database Sales, dimension Date and hierarchy Calendar give the key
			// `Sales.Dimensions.Date.Hierarchies.Calendar`.
			this.DictKey = Parent.Database.Name + ".Dimensions." + Parent.Name + ".Hierarchies." + this.Name;
			// The server returns a name of the form `<id>.<name>.htm`, for example
			// `7.Calendar.htm`, and keeps it for this key.
			this.PageName = Parent.Database.Server.GetObjectPageName(DictKey, this.Name);
		}

		#endregion

		#region Properties

		public string AllowDuplicateNames => Metadata.AllowDuplicateNames.ToString();

		public string Description => Metadata.Description;

		public string LevelsCount => Metadata.Levels.Count.ToString();

		public string MemberKeysUnique => Metadata.MemberKeysUnique.ToString();

		public string MemberNamesUnique => Metadata.MemberNamesUnique.ToString();

		private HierarchyMetadata Metadata { get; }

		public SsasDimension Parent { get; set; }

		public string ProcessingState => Metadata.ProcessingState.ToString();

		public string StructureType => Metadata.StructureType.ToString();

		#endregion

		#region IDocumentableSsasDatabaseObject implementation

		public string DictKey { get; }

		public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
		{
			// The page is assembled by in-place `Replace` calls on `<!--...-->` markers in the
			// template, so any marker the template lacks is silently left unfilled.
			StringBuilder content = new StringBuilder(Templates.Instance["ssas_dimension_hierarchy.htm"]);

			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

			content.Replace("<!--NAMEHEADER-->", this.Name);

			// The TOC node gets the URL form of the reference, while the file is written to the
			// `Path` form. Both end in the same `PageName` and differ only in the delimiter chosen
			// by `isUrl`.
			var node = new ChmTocNode(this.Name, string.Empty)
			{
				File = this.GetRefer(true)
			};
			index.AddElement(this.Name, node.File);
			parentNode.AddChildNode(node);

			DumpProperties(content);

			DumpLevels(content);

			var footerLeftLink = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SelsaRen.Common.Documenter.Classes.Objects.Ssas.SsasObjectType.Cube), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), footerLeftLink);
		}

		/// <summary>
		/// Joins the encoded "SSAS" folder, the encoded server name and `PageName` with the
		/// delimiter picked by `isUrl`. Every SSAS object page that uses this method therefore sits
		/// in the same server folder.
		/// </summary>
		public string GetRefer(bool isUrl)
		{
			var delimiter = SqlObject.GetDelimiter(isUrl);
			StringBuilder sb = new StringBuilder(string.Empty);

			var databaseDir = "SSAS";
			sb.Append(DocFiles.EncodeFileName(databaseDir));
			sb.Append(delimiter);

			sb.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
			sb.Append(delimiter);
			sb.Append(this.PageName);

			return sb.ToString();
		}

		public string Name { get; }

		public SelsaRen.Common.Documenter.Classes.Objects.Ssas.SsasObjectType ObjectType { get; private set; }

		public string PageName { get; }

		public string Path => this.GetRefer(false);

		public string Url => this.GetRefer(true);

		#endregion

		#region Private methods

		/// <summary>
		/// `totalColumns` counts levels, not columns: one table row is produced per level, in
		/// metadata order.
		/// </summary>
		private void DumpLevels(StringBuilder content)
		{
			int totalColumns = 0;

			StringBuilder sb = new StringBuilder();

			foreach (var level in Metadata.Levels)
			{
				var row = new StringBuilder();
				row.Append("<TR>\n");

				// If no attribute matches `SourceAttributeId`, the lookup yields null. The cell
				// then gets a link built from an empty page name and an empty text.
				var attribute = Parent.GetDimensionAttributeById(level.SourceAttributeId);

                string attributePageName = string.Empty;
                string attributeName = string.Empty;

				if (attribute != null) 
				{
					attributePageName = attribute.PageName;
					attributeName = attribute.Name;
				}

				row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(attributePageName, attributeName)));
				row.Append(HtmlHelper.TableCell(level.HideMemberIf.ToString()));
				row.Append(HtmlHelper.TableCell(level.Description));
				row.Append("</TR>\n");

				sb.Append(row);

				totalColumns++;
			}

			// The empty flag is passed so the template's LEVELS block is selected according to
			// whether any level exists. This happens before the list and count markers are filled.
			HtmlHelper.SelectBlock(content, "LEVELS", totalColumns == 0);
			content.Replace("<!--LEVELS_LIST-->", sb.ToString());
			content.Replace("<!--TOTAL_LEVELS-->", totalColumns.ToString());
		}

		/// <summary>
		/// Only these four values become property rows, each built by `MakeRow` with `true` as its
		/// third argument.
		/// </summary>
		private void DumpProperties(StringBuilder content)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(HtmlHelper.MakeRow("Allow duplicate names", this.AllowDuplicateNames, true));
			sb.Append(HtmlHelper.MakeRow("Member keys unique", this.MemberKeysUnique, true));
			sb.Append(HtmlHelper.MakeRow("Processing state", this.ProcessingState, true));
			sb.Append(HtmlHelper.MakeRow("Structure type", this.StructureType, true));

			content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
		}

		#endregion
	}
}
