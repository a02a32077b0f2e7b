using System;
using System.Drawing;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Logging;
using System.IO;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Represents report embedded image generator
    /// </summary>
    internal class ReportEmbeddedImageGenerator : Generator
    {
        #region Fields

        /// <summary>
        /// Holds the image for the next Generate call. It is null until SetEmbeddedImage runs.
        /// </summary>
        private IEmbeddedImage m_embeddedImage = null;

        #endregion

        #region Methods

        /// <summary>
        /// Gets embedded image name
        /// </summary>
        /// <param name="embeddedImage">The specified report embedded image</param>
        /// <returns>Embedded image name</returns>
        internal static string GetName(IEmbeddedImage embeddedImage)
        {
            string ret = embeddedImage.Name;

            return ret;
        }

        /// <summary>
        /// Gets embedded image size
        /// </summary>
        /// <param name="embeddedImage">The specified report embedded image</param>
        /// <returns>Embedded image size</returns>
        internal static string GetSize(IEmbeddedImage embeddedImage)
        {
            // Formats the image dimensions, for example 640 and 480 become "640 x 480". This
            // throws if Image is null.
            string ret = string.Format("{0} x {1}",embeddedImage.Image.Size.Width,embeddedImage.Image.Size.Height);

            return ret;
        }

        /// <summary>
        /// Gets embedded image type
        /// </summary>
        /// <param name="embeddedImage">The specified report embedded image</param>
        /// <returns>Embedded image type</returns>
        internal static string GetType(IEmbeddedImage embeddedImage)
        {
            // The name hides object.GetType in static use, and the delegate binds to this overload
            // by its signature.
            string ret = embeddedImage.Type;

            return ret;
        }

        /// <summary>
        /// Sets embedded image
        /// </summary>
        /// <param name="embeddedImage">The specified embedded image</param>
        private void EmbeddedImage(IEmbeddedImage embeddedImage)
        {
            // Overwrites the previous image so one instance can serve every image in a loop.
            m_embeddedImage = embeddedImage;
        }

        /// <summary>
        /// Generates embedded image
        /// </summary>
        /// <param name="generator">The specified document generator</param>
        private void GenerateImage(DocumentGenerator generator)
        {
            //Generate secondary header
            generator.SetStyle(StyleTypes.SecondaryHeader);
            // The image is drawn before its property table, as Generate orders it.
            generator.WriteLine("Embedded image");

            // Returns the path of a temporary file, or null if the bytes could not be decoded and
            // saved.
            string imagePath = GetImage();
            if (imagePath != null)
            {
                // The file must exist while it is inserted. It is deleted right afterwards, so the
                // insert has to finish reading it before then.
                generator.InsertImageWithStretch(imagePath);
                // Ends the line after the image so the following table starts on a new line.
                generator.WriteLine();
                //Delete image file
                File.Delete(imagePath);
            }
            else
            {
                // A failed image leaves a marker text in place of the picture, and the property
                // table is still written.
                generator.WriteLine("Error embedded image");
            }
        }

        /// <summary>
        /// Generates embedded image properties
        /// </summary>
        /// <param name="generator">The specified document generator</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Table column generators
            TableDescription<IEmbeddedImage, IEmbeddedImage> tableGenerator = new TableDescription<IEmbeddedImage, IEmbeddedImage>();

            // Column order: name, size, type, matching the summary table in
            // ReportEmbeddedImagesGenerator.
            tableGenerator.Columns.Add(new TableColumnDataGenerator<IEmbeddedImage,
                                       IEmbeddedImage>(
                                           new TableColumnDataGenerator<IEmbeddedImage, IEmbeddedImage>.GetStringDataSimple(
                                               ReportEmbeddedImageGenerator.GetName), "Name"));

            // Size is read from the Image property, not by decoding BodyAsBytes again.
            tableGenerator.Columns.Add(new TableColumnDataGenerator<IEmbeddedImage,
                                       IEmbeddedImage>(
                                           new TableColumnDataGenerator<IEmbeddedImage, IEmbeddedImage>.GetStringDataSimple(
                                               ReportEmbeddedImageGenerator.GetSize), "Size (width x height)"));

            tableGenerator.Columns.Add(new TableColumnDataGenerator<IEmbeddedImage,
                                       IEmbeddedImage>(
                                           new TableColumnDataGenerator<IEmbeddedImage, IEmbeddedImage>.GetStringDataSimple(
                                               ReportEmbeddedImageGenerator.GetType), "Type"));

            //Generate properties
            TableGenerator<IEmbeddedImage, IEmbeddedImage>.GeneratePropertyTable(generator, null, m_embeddedImage,
                                                                                 tableGenerator);

            // Separates the table from the trailing blank line that Generate writes.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Gets image from embedded image
        /// </summary>
        /// <returns>Image path</returns>
        private string GetImage()
        {
            // The image name is used to build the temporary file name, so names with characters
            // that are invalid in paths may make the save fail.
            string imageName = m_embeddedImage.Name;
            // The file is placed in the document's intermediary folder, and GenerateImage deletes
            // it after insertion.
            string imagePath = ServerDataSource.GetTempFileName(DocumentGenerator.IntermediaryFolder, imageName);

            // Starts out true and is cleared only by the catch block, so any decode or save
            // exception yields a null path.
            bool imageCreated = true;
            try
            {
                // Bitmap needs its source stream to stay open while it is in use, so the stream is
                // disposed only after the Save.
                using (MemoryStream ms = new MemoryStream(m_embeddedImage.BodyAsBytes))
                {
                    using (Bitmap image = new Bitmap(ms))
                    {
                        // Save without a format argument lets System.Drawing choose the output
                        // format.
                        image.Save(imagePath);
                    }
                }
            }
            catch(Exception ex)
            {
                imageCreated = false;
                // Only the message is logged. The exception is swallowed and the document goes on.
                Logger.Error("Following exception occured saving the embedded image: {0}", ex.Message);
            }

            if (!imageCreated)
            {
                imagePath = null;
            }

            return imagePath;
        }
        #endregion

        #region ReportEmbeddedImageGenerator implementation

        /// <summary>
        /// Sets embedded image
        /// </summary>
        /// <param name="embeddedImage">The specified report embedded image</param>
        public void SetEmbeddedImage(IEmbeddedImage embeddedImage)
        {
            // Must be called before Generate, since Generate reads the field without a null check.
            EmbeddedImage(embeddedImage);
        }
        #endregion

        #region Generator overrides

        /// <summary>
        /// Generates report embedded image
        /// </summary>
        /// <param name="generator">Base document's generator engine</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Throws if no image has been set.
            Logger.Info("Report embedded image " + m_embeddedImage.Name + " generation started");

            //Generate header
            generator.SetStyle(StyleTypes.Header);
            // The name goes into the HTML without encoding.
            generator.InsertHtml("<h6>" + m_embeddedImage.Name + "</h6>");
            // The image comes first and the properties follow under the same h6 heading.
            GenerateImage(generator);
            GenerateProperties(generator);

            generator.WriteLine(" ");

            Logger.Info("Report embedded image generation finished");
        }
        #endregion
    }
}
