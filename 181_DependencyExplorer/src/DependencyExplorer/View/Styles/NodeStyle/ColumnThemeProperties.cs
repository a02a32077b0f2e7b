using System.Drawing;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Contains data regarding the column theme
    /// </summary>
    public class ColumnThemeProperties
    {
        /// <summary>
        /// Gets or sets Column Text Color
        /// </summary>
        public Color AkTextColor { get; set; }

        /// <summary>
        /// Gets or sets Column Dimmed Text Color
        /// </summary>
        public Color DimmedAkTextColor { get; set; }

        /// <summary>
        /// Gets or sets Column Foreignkey Text Color
        /// </summary>
        public Color DimmedFkTextColor { get; set; }

        /// <summary>
        /// Gets or sets Dimmed Graph Background Color
        /// </summary>
        public Color DimmedGraphBacgroundColor { get; set; }

        /// <summary>
        /// Gets or sets Column Dimmed Line Color
        /// </summary>
        public Color DimmedLineColor { get; set; }

        /// <summary>
        /// Gets or sets Column NULL Text Color
        /// </summary>
        public Color DimmedNullTextColor { get; set; }

        /// <summary>
        /// Gets or sets Column Number Text Color
        /// </summary>
        public Color DimmedNumberSyntaxColor { get; set; }

        /// <summary>
        /// Gets or sets Column Other Text Color
        /// </summary>
        public Color DimmedOtherSyntaxColor { get; set; }

        /// <summary>
        /// Gets or sets Column Dimmed Outline Color
        /// </summary>
        public Color DimmedOutlineColor { get; set; }

        /// <summary>
        /// Gets or sets Column Primary key Text Color
        /// </summary>
        public Color DimmedPkTextColor { get; set; }

        /// <summary>
        /// Gets or sets Column Dimmed Background Color
        /// </summary>
        public Color DimmedTableBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets Column Dimmed Text Color
        /// </summary>
        public Color DimmedTextColor { get; set; }

        /// <summary>
        /// Gets or sets Column Text Color
        /// </summary>
        public Color DimmedTextSyntaxColor { get; set; }

        /// <summary>
        /// Gets or sets Column Foreign key Text Color
        /// </summary>
        public Color FkTextColor { get; set; }

        /// <summary>
        /// Gets or sets Graph Background Color
        /// </summary>
        public Color GraphBacgroundColor { get; set; }

        /// <summary>
        /// Gets or sets Line Color
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// Gets or sets NULL Text Color
        /// </summary>
        public Color NullTextColor { get; set; }

        /// <summary>
        /// Gets or sets Number Text Color
        /// </summary>
        public Color NumberSyntaxColor { get; set; }

        /// <summary>
        /// Gets or sets Other Text Colors
        /// </summary>
        public Color OtherSyntaxColor { get; set; }

        /// <summary>
        /// Gets or sets Outline Color
        /// </summary>
        public Color OutlineColor { get; set; }

        /// <summary>
        /// Gets or sets Column Primary key Text Color
        /// </summary>
        public Color PkTextColor { get; set; }

        /// <summary>
        /// Gets or sets Selected Table Outline Color
        /// </summary>
        public Color SelectedOutlineColor { get; set; }

        /// <summary>
        /// Gets or sets Table Background Color
        /// </summary>
        public Color TableBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets Text Color
        /// </summary>
        public Color TextColor { get; set; }

        /// <summary>
        /// Gets or sets Text Color
        /// </summary>
        public Color TextSyntaxColor { get; set; }
    }
}
