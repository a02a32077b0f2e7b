/*
 * Renders a column in which every cell shows one fixed image, ignoring both the context and the
 * row object. The two-parameter class holds the image and installs a delegate that returns it. The
 * one-parameter class pins the context to the database context and forwards its constructors.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnConstImageGenerator<T> : TableColumnConstImageGenerator<IDatabaseContext<IDatabaseDatasource>, T>
        where T : class
    {
        public TableColumnConstImageGenerator(string caption, ImageType imageType, WidthDescription widthDescription)
            : base(caption, imageType, widthDescription)
        {
        }

        public TableColumnConstImageGenerator(ImageType imageType, double width)
            : base(imageType, width)
        {
        }
    }

    internal class TableColumnConstImageGenerator<ContextType, T> : TableColumnVarImageGenerator<ContextType, T>
        where ContextType: class
        where T : class
    {
        private readonly ImageType imageType;

        internal TableColumnConstImageGenerator(ImageType imageType, double width)
            : this(string.Empty, imageType, new WidthDescription(width))
        {
        }
        internal TableColumnConstImageGenerator(string caption, ImageType imageType, WidthDescription widthDescription)
            : base(null, caption, StyleTypes.VerticalMiddle, widthDescription)
        {
            this.imageType = imageType;
            this.GetImageType = GetImageTypeMethod;
        }

        /// <summary>
        /// Both parameters are ignored; each call returns the image captured at construction.
        /// </summary>
        private ImageType GetImageTypeMethod(ContextType context, T obj)
        {
            return imageType;
        }
    }
}
