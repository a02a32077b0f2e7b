/*
 * Maps a code-structure StatementType to a WPF ImageSource for data binding. The constructor fills
 * a static WinForms ImageList keyed by each type's enum name. Convert picks the image for the
 * type, falling back to the Unknown image, and turns it into a WPF bitmap by saving it as PNG into
 * memory. Conversion works in one direction only.
 */
using SelsaRen.Common.UI;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;

namespace SelsaRen.Complete.Helpers
{
    [ValueConversion(typeof(SelsaRen.Common.Formatting.CodeStructureView.StatementType), typeof(System.Windows.Media.ImageSource))]
    public class StatementIconConverter : IValueConverter
    {
        #region Members
        /// <summary>
        /// The list is static and shared by all instances, yet every constructor call reassigns it,
        /// so each new converter rebuilds the list and the latest one serves every instance.
        /// </summary>
        private static ImageList s_imageList;
        #endregion

        #region Constructors
        public StatementIconConverter()
        {
            // No ImageSize is set, so the list keeps its default 16x16 size and every image taken
            // from it has that size.
            s_imageList = new ImageList();

            // Keys are the enum names from ToString, and GetStatementDrawingImage looks them up
            // the same way. A new StatementType needs both an entry here and a case in that
            // switch, or it shows the Unknown icon.
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Select.ToString(), 
                Icons.Sort.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Update.ToString(),
                Icons.Edit.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Delete.ToString(),
                Icons.Delete.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.DeleteFrom.ToString(),
                Icons.Remove.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Insert.ToString(),
                Icons.Insert.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Exec.ToString(),
                Icons.MagicStick.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.SelectInto.ToString(),
                Icons.Table.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.InsertInto.ToString(),
                Icons.AddTable.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Create.ToString(),
                Icons.Magic.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Alter.ToString(),
                Icons.Replace.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.SelectFrom.ToString(),
                Icons.Filter.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.TruncateTable.ToString(),
                Icons.Compose.Small(BackColorType.Dark));
            // Truncate and Revoke share the Warning base icon; Truncate differs by a Delete
            // overlay at the bottom right.
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Truncate.ToString(),
                Icons.Warning.Small(Overlays.Delete, OverlayDock.BottomRight, OverlaySize.Small, BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Drop.ToString(),
                Icons.Trash.Small(BackColorType.Dark));
            // If reuses the Compose icon that TruncateTable also gets.
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.If.ToString(),
                Icons.Compose.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Find.ToString(),
                Icons.Find.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Use.ToString(),
                Icons.Database.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Begin.ToString(),
                Icons.Code.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Declare.ToString(),
                Icons.Dictionary.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Set.ToString(),
                Icons.Settings.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.With.ToString(),
                Icons.Export.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Output.ToString(),
                Icons.LogOut.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.OutputInto.ToString(),
                Icons.Upload.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.While.ToString(),
                Icons.Repeat.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Merge.ToString(),
                Icons.Import.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.MergeInto.ToString(),
                Icons.Join.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Grant.ToString(),
                Icons.Verify.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Revoke.ToString(),
                Icons.Warning.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Deny.ToString(),
                Icons.Stop.Small(BackColorType.Dark));
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Return.ToString(),
                Icons.Undo.Small(BackColorType.Dark));

            // Fallback entry for every value that GetStatementDrawingImage's switch does not list.
            s_imageList.Images.Add(SelsaRen.Common.Formatting.CodeStructureView.StatementType.Unknown.ToString(),
                Icons.Unknown.Small(BackColorType.Dark));
        }
        #endregion

        #region Interface IValueConverter
        /// <summary>
        /// Unboxes value directly: a value that is not a StatementType throws InvalidCastException,
        /// and null throws NullReferenceException. Each call builds a new BitmapImage, and nothing
        /// is cached between calls.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = (SelsaRen.Common.Formatting.CodeStructureView.StatementType)value;
            return GetImageSource(type);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning UnsetValue tells the binding engine there is nothing to write back, so
            // bindings that use this converter work one way only.
            return DependencyProperty.UnsetValue;
        }
        #endregion

        #region Methods
        private static System.Windows.Media.ImageSource GetImageSource(SelsaRen.Common.Formatting.CodeStructureView.StatementType statementType)
        {
            var mergedImage = GetImageSource(GetStatementDrawingImage(statementType));

            return mergedImage;
        }
        
        /// <summary>
        /// Converts a System.Drawing image by encoding it as PNG into a memory stream and decoding
        /// that stream into a WPF BitmapImage.
        /// </summary>
        private static System.Windows.Media.ImageSource GetImageSource(System.Drawing.Image image)
        {
            var bmpi = new System.Windows.Media.Imaging.BitmapImage();

            bmpi.BeginInit();
            // OnLoad makes EndInit read the whole stream at once; without it the bitmap would
            // decode lazily from a stream that the using block has already disposed.
            bmpi.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;

            using (var m = new MemoryStream())
            {
                image.Save(m, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinds to the start, because Save leaves the position at the end and the
                // decoder reads from the current position.
                m.Seek(0, SeekOrigin.Begin);
                bmpi.StreamSource = m;

                bmpi.EndInit();
            }
            return bmpi;
        }
        
        private static System.Drawing.Image GetStatementDrawingImage(SelsaRen.Common.Formatting.CodeStructureView.StatementType statementType)
        {
            // Each listed type returns its own entry by name; any other value, including Unknown
            // and enum members with no case, falls through to the Unknown image.
            switch (statementType)
            {
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Select:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Delete:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.DeleteFrom:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Update:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Insert:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Exec:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.SelectInto:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.InsertInto:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Create:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Alter:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.SelectFrom:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Truncate:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Drop:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.TruncateTable:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.If:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Use:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Begin:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Set:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Declare:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.With:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Find:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Output:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.OutputInto:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Merge:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.MergeInto:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.While:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Grant:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Deny:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Revoke:
                case SelsaRen.Common.Formatting.CodeStructureView.StatementType.Return:
                    // The lookup uses the same ToString key as the constructor, so renaming an
                    // enum member keeps both sides matched.
                    return s_imageList.Images[statementType.ToString()];
            }

            return s_imageList.Images[SelsaRen.Common.Formatting.CodeStructureView.StatementType.Unknown.ToString()];
        }
        #endregion
    }
}
