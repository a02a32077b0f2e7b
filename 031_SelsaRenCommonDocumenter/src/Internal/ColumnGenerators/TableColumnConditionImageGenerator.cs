/*
 * Renders a table cell as an image that appears only when a caller-supplied predicate holds for
 * the row object in a database context. All constructors end in the five-argument one. It passes a
 * null image delegate to the base and then installs GetImageTypeMethod, so the base cell-insertion
 * path calls back here for each row. The shorter overloads default to an empty caption, a null
 * width and StyleTypes.Unknown.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    internal class TableColumnConditionImageGenerator<T> : TableColumnVarImageGenerator<IDatabaseContext<IDatabaseDatasource>, T>
        where T : class
    {
        private readonly ExpressionDataDelegate condition;
        private readonly ImageType imageType;

        internal delegate bool ExpressionDataDelegate(IDatabaseContext<IDatabaseDatasource> context, T obj);

        internal TableColumnConditionImageGenerator(ImageType imageType, ExpressionDataDelegate condition, double width)
            : this(string.Empty, imageType, condition, new WidthDescription(width))
        {
        }

        internal TableColumnConditionImageGenerator(string caption, ImageType imageType, ExpressionDataDelegate condition)
            : this(caption, imageType, condition, null)
        {
        }

        internal TableColumnConditionImageGenerator(string caption, ImageType imageType, ExpressionDataDelegate condition, double width)
            : this(caption, imageType, condition, new WidthDescription(width))
        {
        }

        internal TableColumnConditionImageGenerator(string caption, ImageType imageType, ExpressionDataDelegate condition, WidthDescription widthDescription)
            : this(caption, imageType, condition, widthDescription, StyleTypes.Unknown)
        {
        }

        internal TableColumnConditionImageGenerator(string caption, ImageType imageType, ExpressionDataDelegate condition, WidthDescription widthDescription, StyleTypes style)
            : base(null, caption, style, widthDescription)
        {
            this.imageType = imageType;
            this.condition = condition;
            // Replaces the null delegate given to the base constructor. Without this line the base
            // would invoke a null delegate, and its catch would render ImageType.None for every
            // row.
            this.GetImageType = this.GetImageTypeMethod;
        }

        /// <summary>
        /// Returns the configured image when the predicate is true and ImageType.None otherwise.
        /// For example, a predicate that is true for row A and false for row B yields imageType and
        /// then None. An exception from the predicate reaches the base InsertDataInCell, which
        /// renders None.
        /// </summary>
        private ImageType GetImageTypeMethod(IDatabaseContext<IDatabaseDatasource> context, T obj)
        {
            if (condition(context, obj))
            {
                return imageType;
            }
            return ImageType.None;
        }
    }
}
