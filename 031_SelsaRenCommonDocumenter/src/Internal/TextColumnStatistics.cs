/*
 * Holds fixed length and usage figures for one text column, set once in the constructor. Static
 * getters turn each figure into a culture-invariant string or pick a field image from the column's
 * primary key flag.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Holds advanced column statistics
    /// </summary>
    internal class TextColumnStatistics
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="column">SqlColumn object</param>
        /// <param name="dataType">Data type of the column</param>
        /// <param name="averageLength">Average length</param>
        /// <param name="minLength">Minimum length</param>
        /// <param name="maxLength">Maximum length</param>
        /// <param name="usageRating">Usage rating</param>
        internal TextColumnStatistics(
            SqlColumn column,
            string dataType,
            int averageLength,
            int minLength,
            int maxLength,
            decimal usageRating)
        {
            // All properties are get-only, so these assignments are the only place the values are
            // set. Nothing here checks that the lengths are ordered or that column is non-null.
            Column = column;
            DataType = dataType;
            AverageLength = averageLength;
            MinLength = minLength;
            MaxLength = maxLength;
            UsageRating = usageRating;
        }

        /// <summary>
        /// Average value length
        /// </summary>
        internal int AverageLength { get; }

        /// <summary>
        /// The column
        /// </summary>
        internal SqlColumn Column { get; }

        /// <summary>
        /// Data type of the column
        /// </summary>
        internal string DataType { get; }

        /// <summary>
        /// Maximum value length
        /// </summary>
        internal int MaxLength { get; }

        /// <summary>
        /// Minimum value length
        /// </summary>
        internal int MinLength { get; }

        /// <summary>
        /// Usage rating
        /// </summary>
        internal decimal UsageRating { get; }

        /// <summary>
        /// Formats with the invariant culture, so the output does not depend on the machine's
        /// locale.
        /// </summary>
        internal static string GetAverageLength(TextColumnStatistics textColumnStatistics)
        {
            return textColumnStatistics.AverageLength.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Primary key membership decides the icon: a key column gets FieldNewPrimary and any other
        /// column gets FieldNew. The context argument plays no part, and a null Column throws.
        /// </summary>
        internal static ImageType GetColumnImageType(OnlineDatabaseContext context, TextColumnStatistics textColumnStatistics)
        {
            if (!textColumnStatistics.Column.InPrimaryKey)
            {
                return ImageType.FieldNew;
            }

            return ImageType.FieldNewPrimary;
        }

        /// <summary>
        /// Returns the column's own name, not the stored data type text.
        /// </summary>
        internal static string GetColumnName(TextColumnStatistics textColumnStatistics)
        {
            return textColumnStatistics.Column.Name;
        }

        internal static string GetDataType(TextColumnStatistics textColumnStatistics)
        {
            return textColumnStatistics.DataType;
        }

        internal static string GetMaxLength(TextColumnStatistics textColumnStatistics)
        {
            return textColumnStatistics.MaxLength.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static string GetMinLength(TextColumnStatistics textColumnStatistics)
        {
            return textColumnStatistics.MinLength.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Decimal formatting with the invariant culture uses a period, so a rating of 0.75 prints
        /// "0.75" even where the locale uses a comma.
        /// </summary>
        internal static string GetUsageRating(TextColumnStatistics textColumnStatistics)
        {
            return textColumnStatistics.UsageRating.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
