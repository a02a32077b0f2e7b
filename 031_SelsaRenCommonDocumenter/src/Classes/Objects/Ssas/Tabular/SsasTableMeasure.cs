/*
 * Renders one measure of a tabular table as an HTML help page. The scripting language comes in
 * through the constructor rather than from the metadata, and DumpProperties uses it to choose the
 * extra rows. Document fills the ssas_table_measure.htm template and registers a table-of-contents
 * node and an index entry under the URL form of GetRefer. It then fills the properties, KPI status
 * and command sections and writes the page to the path form of the same reference.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.UserInterface;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasTableMeasure : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "Measures";
        /// <summary>
        /// Set only by the constructor. It is compared verbatim against "ASSL" and "TMSL", so a
        /// value in another case matches neither.
        /// </summary>
        private string ScriptingLanguage;

        public SsasTableMeasure(SsasTable parent, CubeMeasureMetadata meta, string scriptingLanguage)
        {
            Parent = parent;
            Metadata = meta;
            ScriptingLanguage = scriptingLanguage;

            Name = Metadata.Name;
            // Same key scheme as the other table children: a parent key "X" and the measure
            // "Sales" give "X.Measures.Sales". The page name is resolved from that key.
            DictKey = Parent.DictKey + ".Measures." + Name;
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public string Command => Metadata.Command;

        public string Description => Metadata.Description;

        public string Format => Metadata.Format;

        public string FormatString => Metadata.FormatString;

        public string IsDefaultFieldSet =>
            Metadata.InDefaultFieldSet.ToString();

        public string MeasureType => Metadata.MeasureType;

        private CubeMeasureMetadata Metadata { get; }

        public SsasTable Parent { get; set; }

        public string DictKey { get; }

        /// <summary>
        /// The Dump calls each replace a different placeholder in the shared builder. The page
        /// header is built with the Table object type string.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var sMeasure = new StringBuilder(Templates.Instance["ssas_table_measure.htm"]);
            sMeasure.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sMeasure.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            sMeasure.Replace("<!--NAMEHEADER-->", Name);

            // Add new node in chm file
            var node = new ChmTocNode(Name, "")
            { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(sMeasure);
            DumpKpiStatus(sMeasure);
            DumpCommand(sMeasure);

            var topBottomContent = new TopBottomContent(
                Parent.Database.Server.NameFromMetadata, Parent.Database.Name,
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);

            files.WriteResultFile(Path, sMeasure.ToString(), topBottomContent);
        }

        /// <summary>
        /// The reference joins "SSAS", the encoded server name and PageName with a delimiter chosen
        /// by isUrl. Url and Path both call this method, so they differ only in that delimiter.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            var delim = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            // SSAS
            var speciesCaption = "SSAS";
            result.Append(DocFiles.EncodeFileName(speciesCaption));
            result.Append(delim);
            // MyServer
            result.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            result.Append(delim);
            result.Append(PageName);
            return result.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #region Supporting methods

        /// <summary>
        /// A null or empty Command replaces the COMMAND placeholder with an empty string, so the
        /// raw marker never stays in the page. Otherwise the text goes through the T-SQL colour
        /// coder and is wrapped as a DDL block.
        /// </summary>
        private void DumpCommand(StringBuilder content)
        {
            // Command
            var command = string.Empty;
            if (!string.IsNullOrEmpty(Command))
            {
                command = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(Command));
            }

            content.Replace("<!--COMMAND-->", command);
        }

        private void DumpKpiStatus(StringBuilder content)
        {
        }


        /// <summary>
        /// The Description row and the default-field-set row are written for every language. ASSL
        /// adds the format and measure-type rows between them, and TMSL adds data type, removal,
        /// simplicity, state and visibility rows after them.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            // Properties
            var properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Description", Description, true));

            if (ScriptingLanguage == "ASSL")
            {
                properties.Append(HtmlHelper.MakeRow("Format", Format, true));
                properties.Append(HtmlHelper.MakeRow("Format string", FormatString, true));
                properties.Append(HtmlHelper.MakeRow("Measure type", MeasureType, true));
            }

            properties.Append(HtmlHelper.MakeRow("Is default field set", IsDefaultFieldSet, true));

            if (ScriptingLanguage == "TMSL")
            {
                properties.Append(HtmlHelper.MakeRow("Data type", Metadata.DataType.ToString(), true));
                properties.Append(HtmlHelper.MakeRow("Is removed", Metadata.IsRemoved.ToString(), true));
                properties.Append(HtmlHelper.MakeRow("Is simple measure", Metadata.IsSimpleMeasure.ToString(), true));
                properties.Append(HtmlHelper.MakeRow("State", Metadata.State.ToString(), true));
                // Visible is the negation of IsHidden, so a hidden measure shows "False".
                properties.Append(HtmlHelper.MakeRow("Visible", (!Metadata.IsHidden).ToString(), true));
            }


            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }

        #endregion Supporting methods
    }
}
