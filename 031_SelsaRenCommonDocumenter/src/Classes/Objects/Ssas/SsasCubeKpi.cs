/*
 * Renders one key performance indicator of an SSAS cube as an HTML help page. The constructor
 * derives the dictionary key and page name from the parent cube's database and server, which
 * GetRefer then uses for both the output path and the link URL. Document fills the KPI template
 * with properties and with the value, goal, status and trend expressions, registers the page in
 * the help contents and index, and writes the file. A parent KPI is found through the owning cube
 * by id, so the property rows can link to its page.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeKpi:
        IDocumentableSsasDatabaseObject
    {
        #region Constructor

        /// <summary>
        /// Parent must have its Database and Server set. For a database Sales, cube Orders and KPI
        /// Margin, the key is Sales.Cubes.Orders.KPIs.Margin.
        /// </summary>
        public SsasCubeKpi(SsasCube parent, SSASLoader.MetadataModels.Server.Database.Cube.Kpi.KpiMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            Name = Metadata.Name;
            DictKey = parent.Database.Name + ".Cubes." + parent.Name + ".KPIs." + Name;
            PageName = parent.Database.Server.GetObjectPageName(DictKey, Name);
        }
        #endregion

        #region Fields

        private const string KpiCollectionName = "KPIs";

        #endregion

        #region Properties

        /// <summary>
        /// Associated measure group
        /// </summary>
        public string AssociatedMeasureGroup
        {
            get
            {
                // With no associated measure group the property gives an empty string, so the
                // property row still gets a value instead of failing.
                if (Metadata.AssociatedMeasureGroup == null)
                {
                    return string.Empty;
                }
                return Metadata.AssociatedMeasureGroup.Name;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return Metadata.Description; }
        }

        /// <summary>
        /// Display folder
        /// </summary>
        public string DisplayFolder
        {
            get { return Metadata.DisplayFolder; }
        }

        /// <summary>
        /// Goal expression
        /// </summary>
        public string GoalExpression
        {
            get { return Metadata.Goal; }
        }

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            get { return Metadata.Id; }
        }

        /// <summary>
        /// KPI metadata
        /// </summary>
        private SSASLoader.MetadataModels.Server.Database.Cube.Kpi.KpiMetadata Metadata { get; }

        /// <summary>
        /// Parent cube
        /// </summary>
        public SsasCube Parent { get; set; }

        /// <summary>
        /// Parent KPI
        /// </summary>
        public SsasCubeKpi ParentKpi
        {
            get
            {
                // A null or empty parent id means this is a top-level KPI. Otherwise the owning
                // cube looks the KPI up by id on every read, because the result is not cached.
                if (string.IsNullOrEmpty(Metadata.ParentKpiId))
                {
                    return null;
                }
                return Parent.GetCubeKpiById(Metadata.ParentKpiId);
            }
        }

        /// <summary>
        /// Status expression
        /// </summary>
        public string StatusExpression
        {
            get { return Metadata.Status; }
        }

        /// <summary>
        /// Status indicator
        /// </summary>
        public string StatusIndicator
        {
            get { return Metadata.StatusGraphic; }
        }

        /// <summary>
        /// Trend expression
        /// </summary>
        public string TrendExpression
        {
            get { return Metadata.Trend; }
        }

        /// <summary>
        /// Trend indicator
        /// </summary>
        public string TrendIndicator
        {
            get { return Metadata.TrendGraphic; }
        }

        /// <summary>
        /// Value expression
        /// </summary>
        public string ValueExpression
        {
            get { return Metadata.Value; }
        }

        #endregion

        #region IDocumentableSsasObject

        public string DictKey { get; }

        /// <summary>
        /// Document cube kpi
        /// </summary>
        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            System.Text.StringBuilder content = new System.Text.StringBuilder(Templates.Instance["ssas_cube_kpi.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // Both the contents entry and the index entry use the URL form of the reference. The
            // page is written to the path form.
            ChmTocNode child = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, child.File);
            parentNode.AddChildNode(child);

            // Each dump fills its own markers. The four expression sections all follow the same
            // rule: show the block if there is text, otherwise mark it as empty.
            DumpProperties(content);
            DumpValueExpression(content);
            DumpGoalExpression(content);
            DumpStatusExpression(content);
            DumpTrendExpression(content);

            // The header and footer are given the Cube object-type string, along with the server
            // name from the metadata and the database name.
            files.WriteResultFile(Path, content.ToString(), new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty));
        }

        /// <summary>
        /// Joins "SSAS", the encoded server name and PageName with the delimiter that GetDelimiter
        /// picks for isUrl. Path passes false and Url passes true. PageName is not passed through
        /// EncodeFileName.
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
        /// Dump goal expression
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpGoalExpression(System.Text.StringBuilder content)
        {
            string expression = GoalExpression;
            // Only non-empty text is color-coded and wrapped in a DDL block. A null expression is
            // passed to Replace unchanged, and a null replacement removes the marker.
            if (!string.IsNullOrEmpty(expression))
            {
                expression = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(expression));
            }
            content.Replace("<!--GOALEXPRESSION-->", expression);
            // The flag is true when there is no expression. It is computed from the possibly
            // formatted string, but formatting only happens for non-empty text, so the result
            // matches the raw value.
            HtmlHelper.SelectBlock(content, "GOALEXPRESSION", string.IsNullOrEmpty(expression));
        }

        /// <summary>
        /// Dump properties
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpProperties(System.Text.StringBuilder content)
        {
            System.Text.StringBuilder propertyList = new System.Text.StringBuilder();
            // Empty values from the properties still produce rows. For example, a KPI without a
            // measure group shows an empty Associated measure group cell.
            propertyList.Append(HtmlHelper.MakeRow("Associated measure group", AssociatedMeasureGroup, true));
            propertyList.Append(HtmlHelper.MakeRow("Description", Description, true));
            propertyList.Append(HtmlHelper.MakeRow("Display folder", DisplayFolder, true));
            propertyList.Append(HtmlHelper.MakeRow("Status indicator", StatusIndicator, true));
            propertyList.Append(HtmlHelper.MakeRow("Trend indicator", TrendIndicator, true));
            // ParentKpi is read up to three times here, and each read repeats the lookup through
            // the cube. The row is added only when the lookup returns a KPI, so a missing parent
            // leaves no row.
            if (ParentKpi != null)
            {
                // The link targets the parent's PageName alone, not its full GetRefer path, and
                // uses the parent's Name as the link text.
                propertyList.Append(HtmlHelper.MakeRow("Parent Kpi", HtmlHelper.MakeHref(ParentKpi.PageName, ParentKpi.Name), true));
            }

            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());
        }

        /// <summary>
        /// Dump status expression
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpStatusExpression(System.Text.StringBuilder content)
        {
            string expression = StatusExpression;
            // Same rule as the goal expression: non-empty status text is color-coded and wrapped;
            // empty or null text leaves the marker blank.
            if (!string.IsNullOrEmpty(expression))
            {
                expression = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(expression));
            }
            content.Replace("<!--STATUSEXPRESSION-->", expression);
            // True only when there is no status expression.
            HtmlHelper.SelectBlock(content, "STATUSEXPRESSION", string.IsNullOrEmpty(expression));
        }

        /// <summary>
        /// Dump trend expression
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpTrendExpression(System.Text.StringBuilder content)
        {
            string expression = TrendExpression;
            if (!string.IsNullOrEmpty(expression))
            {
                // Trend text goes through the same coloring and wrapping as the other expressions.
                expression = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(expression));
            }
            content.Replace("<!--TRENDEXPRESSION-->", expression);
            HtmlHelper.SelectBlock(content, "TRENDEXPRESSION", string.IsNullOrEmpty(expression));
        }

        /// <summary>
        /// Dump value expression
        /// </summary>
        /// <param name="content">Current content</param>
        private void DumpValueExpression(System.Text.StringBuilder content)
        {
            string expression = ValueExpression;
            if (!string.IsNullOrEmpty(expression))
            {
                // Value text is formatted the same way before it replaces its marker.
                expression = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(expression));
            }
            content.Replace("<!--VALUEEXPRESSION-->", expression);
            HtmlHelper.SelectBlock(content, "VALUEEXPRESSION", string.IsNullOrEmpty(expression));
        }

        #endregion
    }
}
