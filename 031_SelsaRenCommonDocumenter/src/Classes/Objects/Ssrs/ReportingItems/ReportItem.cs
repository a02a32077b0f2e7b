/*
 * Turns one loaded SSRS report into help pages. These are the report's own page, an index page
 * each for its parameters, embedded images, data sources and data sets, and pages for the page
 * header, body and footer. The constructor wraps each entry of the definition's parameter, image,
 * data source and data set collections in an element object, and it builds the three page
 * sections. Document fills the report template and registers a table-of-contents node and an index
 * entry. It then has each Dump method write its section index, document the children under a
 * section node, and put a link and a count back into the report page. Sections switched off in the
 * options leave their markers untouched, and Document reads those markers afterwards.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems
{
    /// <summary>
    /// Metadata comes from the base class and must expose a non-null Definition when the
    /// constructor runs. InitCollections and the page section constructors read it without a guard.
    /// </summary>
    public class ReportItem : ReportingItem<IReport>
    {
        public ReportItem(IReport baseMetadata, SsrsItem parentSsrsItem,
            IReportingItem<ICatalogItem> parent = null)
            : base(baseMetadata, parentSsrsItem, parent)
        {
            ItemType = SsrsItemType.Report;

            // After this call all four lists are non-null, even when the definition lacks a
            // collection, so the Dump loops never see null.
            InitCollections();

            PageHeader = new ReportItemHeader(Metadata.Definition.PageHeader, this);
            // The body wrapper builds its page-item wrappers in its own constructor, so the
            // definition's PageBody and its Items must already be non-null here.
            PageBody = new ReportItemBody(Metadata.Definition.PageBody, this);
            PageFooter = new ReportItemFooter(Metadata.Definition.PageFooter, this);
        }

        public string Author
        {
            // Any exception along the chain, such as a null Definition, is swallowed and shown as
            // an empty string. The other guarded getters below follow the same pattern.
            get { try { return Metadata.Definition.Author; } catch { return string.Empty; } }
        }

        public string AutoRefresh
        {
            // The value is turned into text with ToString whatever its type, and a failure
            // anywhere yields an empty string.
            get { try { return Metadata.Definition.AutoRefresh.ToString(); } catch { return string.Empty; } }
        }

        /// <summary>
        /// Filled once by InitCollections in definition order. Outside code can read and change the
        /// list but cannot replace it.
        /// </summary>
        public List<ReportItemDataSet> DataSets { get; private set; }
        public List<ReportItemDataSource> DataSources { get; private set; }

        public string Description
        {
            // Read without a try/catch, so an exception here propagates out of DumpProperties and
            // Document.
            get { return Metadata.Definition.Description; }
        }

        public List<ReportItemEmbeddedImage> EmbeddedImages { get; private set; }

        /// <summary>
        /// Built in the constructor and reached only through Document, which writes each section
        /// only when its option is on.
        /// </summary>
        private ReportItemBody PageBody { get; }
        private ReportItemFooter PageFooter { get; }
        private ReportItemHeader PageHeader { get; }

        public List<ReportItemParameter> Parameters { get; private set; }

        public string ReportPath
        {
            // The path comes from the catalog item view of Metadata rather than from the
            // definition. A failed cast or a null is caught and yields an empty string.
            get { try { return ((ICatalogItem)Metadata).Path; } catch { return string.Empty; } }
        }

        public string ReportUnitType
        {
            get { try { return Metadata.Definition.ReportUnitType; } catch { return string.Empty; } }
        }

        public string Width
        {
            get { try { return Metadata.Definition.Width; } catch { return string.Empty; } }
        }

        /// <summary>
        /// The report page is written last, after all section and child pages, because its links
        /// and totals are known only once each Dump method and page section has run.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The template's <!--...--> markers are replaced one by one. A part whose section is
            // switched off in the options writes no page, so its link is cut from the report page.
            StringBuilder content = new StringBuilder(Templates.Instance["ssrs_report.htm"]);

            //images folder
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //name item navigatio bar
            content.Replace("<!--NAMEHEADER-->", Name);

            // GetRefer(true) gives the url form of the report's page. The node is attached before
            // the sections run so that their nodes nest beneath it.
            var currentChmNode = new ChmTocNode(Name, string.Empty)
            {
                File = GetRefer(true)
            };

            index.AddElement(Name, currentChmNode.File);
            parentNode.AddChildNode(currentChmNode);

            //Dump properties
            DumpProperties(content);

            //dump parameters
            DumpParameters(content, files, docOptions, statusReporting, currentChmNode, index);

            //dump embedded images
            DumpEmbeddedImages(content, files, docOptions, statusReporting, currentChmNode, index);

            //dump data sources
            DumpDataSources(content, files, docOptions, statusReporting, currentChmNode, index);

            //dump data sets
            DumpDataSets(content, files, docOptions, statusReporting, currentChmNode, index);

            //dump page header
            if (docOptions.SsrsOptions.PageHeader)
            {
                // The section writes its own page and TOC node under the report's node. Its Url
                // must contain a '/', because element [1] of the split becomes the link: a url of
                // the form a/b.htm gives b.htm.
                PageHeader.Document(files, docOptions, statusReporting, currentChmNode, index);
                content.Replace("<!--HREF_HEADERITEMS-->", PageHeader.Url.Split('/')[1]);
                // A page section is a single page, so its total is fixed at 1 rather than counted.
                content.Replace("<!--TOTAL_HEADERITEMS-->", "1");
            }

            //dump page body
            if (docOptions.SsrsOptions.PageBody)
            {
                PageBody.Document(files, docOptions, statusReporting, currentChmNode, index);

                content.Replace("<!--HREF_BODYITEMS-->", PageBody.Url.Split('/')[1]);
                content.Replace("<!--TOTAL_BODYITEMS-->", "1");
            }

            //dump page footer
            if (docOptions.SsrsOptions.PageFooter)
            {
                PageFooter.Document(files, docOptions, statusReporting, currentChmNode, index);

                content.Replace("<!--HREF_FOOTERITEMS-->", PageFooter.Url.Split('/')[1]);
                content.Replace("<!--TOTAL_FOOTERITEMS-->", "1");
            }

            // The snapshot is taken once, so each Contains check below sees the page as it stood
            // after all sections ran, not the edits DisableBlock makes in between. A marker still
            // present means its Dump method or page section did not run. For example, with data
            // sets switched off, HREF_DATASETS remains and true is passed for DATASETS.
            string page = content.ToString();
            foreach (string part in new[] { "PARAMETERS", "EMBEDEDIMAGES", "DATASOURCES", "DATASETS", "HEADERITEMS", "BODYITEMS", "FOOTERITEMS" })
                HtmlHelper.DisableBlock(content, part, page.Contains("<!--HREF_" + part + "-->"));

            var topbottomcontent = new TopBottomContent(string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty);
            // The page goes to the file form of the refer (Path), while the TOC node holds the url
            // form.
            files.WriteResultFile(Path, content.ToString(), topbottomcontent);
        }

        /// <summary>
        /// Writes the data sets index page and one page per data set, then fills the report page's
        /// data sets link and total. The other three Dump methods repeat these steps with their own
        /// templates and columns.
        /// </summary>
        private void DumpDataSets(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Returning here leaves HREF_DATASETS and TOTAL_DATASETS in the report page, and
            // Document reads them to cut the link.
            if (!docOptions.SsrsOptions.Datasets)
                return;

            var dataSetsContent = new StringBuilder(Templates.Instance["ssrs_report_datasets_index.htm"]);

            //images folder
            dataSetsContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            dataSetsContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The page name is looked up by this report's DictKey plus ".DataSets". Each report
            // therefore gets its own index page even though the display name "DataSets" is shared.
            // The url form goes into the TOC and the file form is used when writing.
            string docItem = "DataSets",
                docItemFile = ParentSsrsItem.Parent.GetObjectPageName(DictKey + "." + docItem, docItem),
                docItemPath = SsrsItemUtil.GetRefer(true, docItemFile);

            var currentChmNode = new ChmTocNode(docItem, string.Empty)
            {
                File = docItemPath
            };

            // The section node is attached under the report node before the loop, so each data
            // set's node nests under it.
            index.AddElement(docItem, currentChmNode.File);
            parentNode.AddChildNode(currentChmNode);

            int dataSetsCount = 0;
            StringBuilder dataSets = new StringBuilder();
            // Each row links to the data set's own page and shows its shared data set, data
            // source, command type and counts. The child page is written right after its row is
            // built.
            foreach (var dataSet in DataSets)
            {
                var dataSetRecord = new StringBuilder();

                dataSetRecord.Append("<TR>\n");
                dataSetRecord.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dataSet.PageName, dataSet.Name)));
                dataSetRecord.Append(HtmlHelper.TableCell(dataSet.ReferencedSharedDataSet));
                dataSetRecord.Append(HtmlHelper.TableCell(dataSet.DataSourceName));
                dataSetRecord.Append(HtmlHelper.TableCell(dataSet.CommandType));
                dataSetRecord.Append(HtmlHelper.TableCell(dataSet.ParametersCount));
                dataSetRecord.Append(HtmlHelper.TableCell(dataSet.FieldCount));
                dataSetRecord.Append(HtmlHelper.TableCell(dataSet.FilterCount));
                dataSetRecord.Append("</TR>\n");

                dataSets.Append(dataSetRecord);
                dataSetsCount++;

                // Passing the section node makes each data set page a child of the DataSets entry
                // in the TOC.
                dataSet.Document(files, docOptions, statusReporting, currentChmNode, index);
            }

            // The flag tells the helper whether the list is empty, for example true for a report
            // with no data sets, so it can pick the template block for that case. The list and
            // total are filled after it.
            HtmlHelper.SelectBlock(dataSetsContent, "DATASETS", dataSetsCount == 0);
            dataSetsContent.Replace("<!--DATASETS_LIST-->", dataSets.ToString());

            dataSetsContent.Replace("<!--TOTAL_DATASETS-->", dataSetsCount.ToString());

            // The report page links to the bare page name, whereas the page sections link to a
            // segment of their url.
            content.Replace("<!--HREF_DATASETS-->", docItemFile);
            content.Replace("<!--TOTAL_DATASETS-->", dataSetsCount.ToString());

            var topbottomcontent = new TopBottomContent(string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(SsrsItemUtil.GetRefer(false, docItemFile),
                dataSetsContent.ToString(), topbottomcontent);
        }

        /// <summary>
        /// Follows the same steps as DumpDataSets with two columns: a link to each data source's
        /// page and its type.
        /// </summary>
        private void DumpDataSources(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // When the option is off, the DATASOURCES link and total stay in the report page and
            // Document cuts them.
            if (!docOptions.SsrsOptions.DataSources)
                return;

            var dataSourcesContent = new StringBuilder(Templates.Instance["ssrs_datasource_index.htm"]);

            //images folder
            dataSourcesContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            dataSourcesContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The key is this report's DictKey plus ".DataSources".
            string docItem = "DataSources",
                docItemFile = ParentSsrsItem.Parent.GetObjectPageName(DictKey + "." + docItem, docItem),
                docItemPath = SsrsItemUtil.GetRefer(true, docItemFile);

            var currentChmNode = new ChmTocNode(docItem, string.Empty)
            {
                File = docItemPath
            };

            index.AddElement(docItem, currentChmNode.File);
            parentNode.AddChildNode(currentChmNode);

            int dataSourcesCount = 0;
            StringBuilder dataSources = new StringBuilder();
            foreach (var dataSource in DataSources)
            {
                var dataSourceRecord = new StringBuilder();

                dataSourceRecord.Append("<TR>\n");
                dataSourceRecord.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dataSource.PageName,
                    dataSource.Name)));
                dataSourceRecord.Append(HtmlHelper.TableCell(dataSource.DataSourceType));
                dataSourceRecord.Append("</TR>\n");

                dataSources.Append(dataSourceRecord);
                dataSourcesCount++;

                dataSource.Document(files, docOptions, statusReporting, currentChmNode, index);
            }

            // The empty flag is true when the report defines no data sources, for example when the
            // definition's collection was null and the list stayed empty.
            HtmlHelper.SelectBlock(dataSourcesContent, "DATASOURCES", dataSourcesCount == 0);
            dataSourcesContent.Replace("<!--DATASOURCES_LIST-->", dataSources.ToString());

            dataSourcesContent.Replace("<!--TOTAL_DATASOURCES-->", dataSourcesCount.ToString());

            content.Replace("<!--HREF_DATASOURCES-->", docItemFile);
            content.Replace("<!--TOTAL_DATASOURCES-->", dataSourcesCount.ToString());

            var topbottomcontent = new TopBottomContent(string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(SsrsItemUtil.GetRefer(false, docItemFile),
                dataSourcesContent.ToString(), topbottomcontent);
        }

        /// <summary>
        /// Follows the same steps as DumpDataSets, and each row shows the image's size and type
        /// next to its link. The marker spelling EMBEDED must match the part name in Document's
        /// list, or the link check there will not find it.
        /// </summary>
        private void DumpEmbeddedImages(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            if (!docOptions.SsrsOptions.EmbededImages)
                return;

            var embeddedImagesContent = new StringBuilder(Templates.Instance["ssrs_embeded_images_index.htm"]);

            //images folder
            embeddedImagesContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            embeddedImagesContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The key is this report's DictKey plus ".EmbededImages".
            string docItem = "EmbededImages",
                docItemFile = ParentSsrsItem.Parent.GetObjectPageName(DictKey + "." + docItem, docItem),
                docItemPath = SsrsItemUtil.GetRefer(true, docItemFile);

            var currentChmNode = new ChmTocNode(docItem, string.Empty)
            {
                File = docItemPath
            };

            index.AddElement(docItem, currentChmNode.File);
            parentNode.AddChildNode(currentChmNode);

            int embeddedImagesCount = 0;
            StringBuilder embeddedImages = new StringBuilder();
            foreach (var embeddedImage in EmbeddedImages)
            {
                var embeddedImageRecord = new StringBuilder();

                embeddedImageRecord.Append("<TR>\n");
                embeddedImageRecord.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(embeddedImage.PageName,
                    embeddedImage.Name)));
                embeddedImageRecord.Append(HtmlHelper.TableCell(embeddedImage.Size));
                embeddedImageRecord.Append(HtmlHelper.TableCell(embeddedImage.Type));
                embeddedImageRecord.Append("</TR>\n");

                embeddedImages.Append(embeddedImageRecord);
                embeddedImagesCount++;

                // Each image page becomes a child of the EmbededImages node.
                embeddedImage.Document(files, docOptions, statusReporting, currentChmNode, index);
            }

            HtmlHelper.SelectBlock(embeddedImagesContent, "EMBEDEDIMAGES", embeddedImagesCount == 0);
            embeddedImagesContent.Replace("<!--EMBEDEDIMAGES_LIST-->", embeddedImages.ToString());

            embeddedImagesContent.Replace("<!--TOTAL_EMBEDEDIMAGES-->", embeddedImagesCount.ToString());

            content.Replace("<!--HREF_EMBEDEDIMAGES-->", docItemFile);
            content.Replace("<!--TOTAL_EMBEDEDIMAGES-->", embeddedImagesCount.ToString());

            var topbottomcontent = new TopBottomContent(string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(SsrsItemUtil.GetRefer(false, docItemFile),
                embeddedImagesContent.ToString(), topbottomcontent);
        }

        /// <summary>
        /// Follows the same steps as DumpDataSets. Each row shows the parameter's data type and
        /// prompt, and its Nullable, AllowBlank, Hidden and HasDefaultValue values.
        /// </summary>
        private void DumpParameters(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The option is spelled Parametars. When it is off, no parameters index is written and
            // the report page's parameters link is cut.
            if (!docOptions.SsrsOptions.Parametars)
                return;

            var parametersContent = new StringBuilder(Templates.Instance["ssrs_report_parameters_index.htm"]);

            //images folder
            parametersContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            parametersContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The key is this report's DictKey plus ".Parameters".
            string docItem = "Parameters",
                docItemFile = ParentSsrsItem.Parent.GetObjectPageName(DictKey + "." + docItem, docItem),
                docItemPath = SsrsItemUtil.GetRefer(true, docItemFile);

            var currentChmNode = new ChmTocNode(docItem, string.Empty)
            {
                File = docItemPath
            };

            index.AddElement(docItem, currentChmNode.File);
            parentNode.AddChildNode(currentChmNode);

            int parametersCount = 0;
            StringBuilder parameters = new StringBuilder();
            foreach (var parameter in Parameters)
            {
                var parameterRecord = new StringBuilder();

                parameterRecord.Append("<TR>\n");
                parameterRecord.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(parameter.PageName, parameter.Name)));
                parameterRecord.Append(HtmlHelper.TableCell(parameter.DataType));
                parameterRecord.Append(HtmlHelper.TableCell(parameter.Prompt));
                parameterRecord.Append(HtmlHelper.TableCell(parameter.Nullable));
                parameterRecord.Append(HtmlHelper.TableCell(parameter.AllowBlank));
                parameterRecord.Append(HtmlHelper.TableCell(parameter.Hidden));
                parameterRecord.Append(HtmlHelper.TableCell(parameter.HasDefaultValue));
                parameterRecord.Append("</TR>\n");

                parameters.Append(parameterRecord);
                parametersCount++;

                // Each parameter page nests under the Parameters node.
                parameter.Document(files, docOptions, statusReporting, currentChmNode, index);
            }

            HtmlHelper.SelectBlock(parametersContent, "PARAMETERS", parametersCount == 0);
            parametersContent.Replace("<!--PARAMETERS_LIST-->", parameters.ToString());

            parametersContent.Replace("<!--TOTAL_PARAMETERS-->", parametersCount.ToString());

            content.Replace("<!--HREF_PARAMETERS-->", docItemFile);
            content.Replace("<!--TOTAL_PARAMETERS-->", parametersCount.ToString());

            var topbottomcontent = new TopBottomContent(string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(SsrsItemUtil.GetRefer(false, docItemFile),
                parametersContent.ToString(), topbottomcontent);
        }

        /// <summary>
        /// Fills PROPERTY_LIST with six rows in a fixed order. The guarded getters put an empty
        /// value in a row instead of failing, and only Description can throw.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var tableContent = new StringBuilder();
            tableContent.Append(HtmlHelper.MakeRow("Author", Author, true));
            tableContent.Append(HtmlHelper.MakeRow("Auto refresh", AutoRefresh, true));
            tableContent.Append(HtmlHelper.MakeRow("Description", Description, true));
            tableContent.Append(HtmlHelper.MakeRow("Path", ReportPath, true));
            tableContent.Append(HtmlHelper.MakeRow("Report unit type", ReportUnitType, true));
            tableContent.Append(HtmlHelper.MakeRow("Width", Width, true));

            content.Replace("<!--PROPERTY_LIST-->", tableContent.ToString());
        }

        /// <summary>
        /// Each collection is copied in definition order, and a null one leaves its list empty.
        /// Every wrapper gets this report as its parent.
        /// </summary>
        private void InitCollections()
        {
            Parameters = new List<ReportItemParameter>();
            EmbeddedImages = new List<ReportItemEmbeddedImage>();
            DataSources = new List<ReportItemDataSource>();
            DataSets = new List<ReportItemDataSet>();

            if (Metadata.Definition.Parameters != null)
            {
                foreach (var parameter in Metadata.Definition.Parameters)
                    Parameters.Add(new ReportItemParameter(parameter, this));
            }

            if (Metadata.Definition.Images != null)
            {
                foreach (var image in Metadata.Definition.Images)
                    EmbeddedImages.Add(new ReportItemEmbeddedImage(image, this));
            }

            if (Metadata.Definition.DataSources != null)
            {
                foreach (var dataSource in Metadata.Definition.DataSources)
                    DataSources.Add(new ReportItemDataSource(dataSource, this));
            }

            if (Metadata.Definition.DataSets != null)
            {
                foreach (var dataSet in Metadata.Definition.DataSets)
                    DataSets.Add(new ReportItemDataSet(dataSet, this));
            }
        }
    }
}
