/*
 * Renders the calculation (MDX) script of an SSAS cube as an HTML help page. The constructor
 * derives the dictionary key and page name from the parent cube's database and server. GetRefer
 * turns them into the output path and the link URL. Document fills the template with a few
 * properties, a table of calculation properties and a color-coded view of the script text taken
 * from the first command. It then adds the page to the help contents and index and writes the
 * file.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeMdx:
        IDocumentableSsasDatabaseObject
    {
        #region Constructor

        /// <summary>
        /// For a database Sales, cube Orders and script Main, the key is
        /// Sales.Cubes.Orders.Calculations.Main. Parent must already have its Database and Server.
        /// </summary>
        public SsasCubeMdx(SsasCube parent, SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.MdxScriptMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;
            DictKey = parent.Database.Name + ".Cubes." + parent.Name + ".Calculations." + Name;
            PageName = parent.Database.Server.GetObjectPageName(DictKey, Name);
        }
        #endregion

        #region Fields

        private const string MdxesCollectionName = "Calculations";

        #endregion

        #region Properties

        /// <summary>
        /// Calculation properties count
        /// </summary>
        public string CalculationPropertiesCount
        {
            get { return Metadata.CalculationProperties.Count.ToString(); }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            // The cast binds the call to MetadataBase's Description member, not to any member of
            // the same name declared on the derived metadata type.
            get { return ((SSASLoader.MetadataModels.MetadataBase)Metadata).Description; }
        }

        /// <summary>
        /// Is default script
        /// </summary>
        public string IsDefaultScript
        {
            get { return Metadata.DefaultScript.ToString(); }
        }

        /// <summary>
        /// MDX script metadata
        /// </summary>
        private SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.MdxScriptMetadata Metadata { get; }

        /// <summary>
        /// Parent cube
        /// </summary>
        public SsasCube Parent { get; set; }

        /// <summary>
        /// Script text
        /// </summary>
        public string ScriptText
        {
            get
            {
                // Only the first command's text is shown. An empty command list or a null first
                // entry gives an empty string, so the script block is treated as empty.
                if (Metadata.Commands.Count > 0
                    && Metadata.Commands[0] != null)
                {
                    return Metadata.Commands[0].Text;
                }

                return string.Empty;
            }
        }

        #endregion

        #region IDocumentableSsasObject

        public string DictKey { get; }

        /// <summary>
        /// Document MDX calculations
        /// </summary>
        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            System.Text.StringBuilder content = new System.Text.StringBuilder(Templates.Instance["ssas_cube_mdx.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The contents entry and the index entry both use the URL form. The page file is
            // written to the path form.
            ChmTocNode child = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, child.File);
            parentNode.AddChildNode(child);

            DumpProperties(content);
            DumpCalculations(content);
            DumpScriptView(content);

            // The header and footer use the Cube object-type string, the server name from the
            // metadata and the database name.
            files.WriteResultFile(Path, content.ToString(), new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty));
        }

        /// <summary>
        /// Joins "SSAS", the encoded server name and PageName with the delimiter that GetDelimiter
        /// returns for isUrl. Path passes false and Url passes true. PageName is appended without
        /// encoding.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char d = SqlObject.GetDelimiter(isUrl);
            System.Text.StringBuilder result = new System.Text.StringBuilder(string.Empty);

            string parentNodeName = "SSAS";
            result.Append(DocFiles.EncodeFileName(parentNodeName));
            result.Append(d);
            result.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            result.Append(d);
            result.Append(PageName);

            return result.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }
        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #endregion

        #region Dump Object Data

        /// <summary>
        /// Dump calculations
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpCalculations(System.Text.StringBuilder content)
        {
            int calculationsCount = 0;
            System.Text.StringBuilder calculationsList = new System.Text.StringBuilder();

            // Writes one row per calculation property, with cells for the reference, the
            // calculation type as an enum name, and the description.
            foreach (SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.CalculationProperty.CalculationPropertyMetadata calc in Metadata.CalculationProperties)
            {
                System.Text.StringBuilder rowContent = new System.Text.StringBuilder();
                rowContent.Append("<TR>\n");
                rowContent.Append(HtmlHelper.TableCell(calc.CalculationReference));
                rowContent.Append(HtmlHelper.TableCell(calc.CalculationType.ToString()));
                // A null description becomes an empty string, so the cell is still written and the
                // row keeps its column count.
                rowContent.Append(HtmlHelper.TableCell((calc.Description) ?? string.Empty));
                rowContent.Append("</TR>\n");
                calculationsList.Append(rowContent);
                calculationsCount++;
            }

            // The flag is true only when the script has no calculation properties. In that case
            // the list marker is emptied and the total is 0.
            HtmlHelper.SelectBlock(content, "CALCULATIONS", calculationsCount == 0);
            content.Replace("<!--CALCULATIONS_LIST-->", calculationsList.ToString());
            content.Replace("<!--TOTAL_CALCULATIONS-->", calculationsCount.ToString());
        }

        /// <summary>
        /// Dump properties
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpProperties(System.Text.StringBuilder content)
        {
            System.Text.StringBuilder propertyList = new System.Text.StringBuilder();
            // The parent cube row links to the cube's PageName and shows the cube's Name as the
            // link text.
            propertyList.Append(HtmlHelper.MakeRow("Parent cube", HtmlHelper.MakeHref(Parent.PageName, Parent.Name), true));
            propertyList.Append(HtmlHelper.MakeRow("Description", Description, true));
            propertyList.Append(HtmlHelper.MakeRow("Default script", IsDefaultScript, true));
            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());
        }

        /// <summary>
        /// Dump script view
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpScriptView(System.Text.StringBuilder content)
        {
            string scriptString = ScriptText;
            // Script text is color-coded and wrapped only when it is non-empty. An empty script
            // clears the marker, and SelectBlock receives true.
            if (!string.IsNullOrEmpty(scriptString))
            {
                scriptString = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(scriptString));
            }
            content.Replace("<!--SCRIPTVIEW-->", scriptString);
            HtmlHelper.SelectBlock(content, "SCRIPTVIEW", string.IsNullOrEmpty(scriptString));

        }

        #endregion
    }
}
