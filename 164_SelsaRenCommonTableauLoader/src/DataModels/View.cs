using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using System.Drawing;

namespace SelsaRen.Common.TableauLoader.DataModels
{
    /// <summary>
    /// View data model
    /// </summary>
    public class View
    {
        /// <summary>
        /// Get or set View content URL
        /// </summary>
        public string ContentUrl { get; set; }

        /// <summary>
        /// Get or set View ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set View name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set View owner ID
        /// </summary>
        public string OwnerId { get; set; }

        /// <summary>
        /// Get or set View owner name
        /// </summary>
        public string OwnerName { get; set; }

        /// <summary>
        /// Get or set View preview image
        /// </summary>
        public Bitmap PreviewImage { get; set; }

        /// <summary>
        /// Get or set View parent project ID
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Get or set View parent project name
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Get or set View tags
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// Get or set View total view count
        /// </summary>
        public string TotalViewCount { get; set; }

        /// <summary>
        /// Get or set View parent workbook ID
        /// </summary>
        public string WorkbookId { get; set; }

        /// <summary>
        /// Get or set View parent workbook name
        /// </summary>
        public string WorkbookName { get; set; }

        /// <summary>
        /// Reload all metadata for this View
        /// </summary>
        public void ReloadAllMetadata()
        {
            ReloadSubTree();
        }

        /// <summary>
        /// Reload SubTree
        /// </summary>
        public void ReloadSubTree()
        {
            ReloadPreviewImage();
        }

        /// <summary>
        /// Any failure leaves a placeholder image, so PreviewImage is never null after a reload.
        /// </summary>
        private void ReloadPreviewImage()
        {
            try
            {
                DownloadView results = new DownloadView(TableauLoader.AppLogic.TableauLoaderSignIn.URL, TableauLoader.AppLogic.TableauLoaderSignIn.SIGNIN);
                byte[] image;
                // The HD filter requests the full image instead of the smaller preview.
                if (TableauLoader.AppLogic.TableauMetadataFilters.HD_VIEW_IMAGES)
                    image = results.GetFullImage(this.WorkbookId, this.Id, 1);
                else image = results.GetPreviewImage(this.WorkbookId, this.Id); 
                
                // ImageConverter decodes the raw bytes; null or undecodable data throws and falls
                // into the catch.
                this.PreviewImage = (Bitmap)new ImageConverter().ConvertFrom(image);
            }
            catch
            {
                // A 1×1 white bitmap stands in for a missing image so downstream drawing code
                // still has an image.
                this.PreviewImage = new Bitmap(1, 1);
                this.PreviewImage.SetPixel(0, 0, Color.White);
            }
        }
    }
}
