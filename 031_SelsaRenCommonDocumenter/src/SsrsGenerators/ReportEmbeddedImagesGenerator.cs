/*
 * Documents a report's embedded images as a summary section followed by one detail section per
 * image. Generate writes an h5 heading, a secondary heading and a three-column table of name, size
 * and type. It then reuses a single ReportEmbeddedImageGenerator, setting each image in turn
 * before that generator writes the image's h6 heading, the picture itself and a property table.
 * The stored sequence is enumerated twice, so it must return the same images in the same order on
 * both passes.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Represents report embedded images generator
    /// </summary>
    internal class ReportEmbeddedImagesGenerator : Generator
    {
        #region Fields

        /// <summary>
        /// Assigned once in the constructor. A null value makes the first foreach throw after the
        /// headings are written, while an empty sequence gives a caption-only table and no detail
        /// sections.
        /// </summary>
        private IEnumerable<IEmbeddedImage> m_embeddedImages = null;

        #endregion

        #region Methods

        /// <summary>
        /// Generates embedded images properties
        /// </summary>
        /// <param name="generator">The specified document generator</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Generate header
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Embedded images</h5>");

            //Generate secondary header
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Embedded images");

            //Generate table header
            generator.SetStyle(StyleTypes.TableCaption);

            // Three widths summing to 100, matching the three caption cells and the three cells
            // written per image row.
            WidthDescription[] colWidths = new WidthDescription[]
                                               {
                                                   new WidthDescription(40, true),
                                                   new WidthDescription(30, true),
                                                   new WidthDescription(30, true)
                                               };

            WidthDescription tableWidth = new WidthDescription(95, true);

            generator.StartTable(colWidths, tableWidth);

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");

            generator.InsertCell();
            generator.Write("Size (width x height)");

            generator.InsertCell();
            generator.Write("Type");

            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            //Generate data
            foreach(IEmbeddedImage embeddedImage in m_embeddedImages)
            {
                generator.InsertCell();
                generator.InsertHyperlink(embeddedImage.Name);

                generator.InsertCell();
                // Formats width then height from the image's size, so an image 120 wide and 40
                // high shows as "120 x 40", the same text the detail table's size column produces.
                generator.InsertHyperlink(string.Format("{0} x {1}",embeddedImage.Image.Size.Width,embeddedImage.Image.Size.Height));

                generator.InsertCell();
                generator.InsertHyperlink(embeddedImage.Type);

                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }
        #endregion

        #region ReportEmbeddedImagesGenerator implementation

        /// <summary>
        /// Initializes an instance of report embedded images generator
        /// </summary>
        /// <param name="embeddedImages">The specified report embedded images</param>
        public ReportEmbeddedImagesGenerator(IEnumerable<IEmbeddedImage> embeddedImages)
        {
            m_embeddedImages = embeddedImages;
        }
        #endregion

        #region Generator overrides

        /// <summary>
        /// Generates report embedded images
        /// </summary>
        /// <param name="generator">Base document's generator engine</param>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report embedded images generation started");

            GenerateProperties(generator);

            ReportEmbeddedImageGenerator embeddedImageGenerator = new ReportEmbeddedImageGenerator();
            //Generate embedded images
            foreach (IEmbeddedImage embeddedImage in m_embeddedImages)
            {
                // The shared detail generator keeps only the last image set, so SetEmbeddedImage
                // must come before each Generate. Generate also saves the image to a temporary
                // file in the intermediary folder and deletes that file after inserting it.
                embeddedImageGenerator.SetEmbeddedImage(embeddedImage);
                embeddedImageGenerator.Generate(generator);
            }
            Logger.Info("Report embedded images generation finished");
        }
        #endregion
    }
}
