/*
 * Holds the fixed colour sets for painting table nodes with their columns: one static
 * ColumnThemeProperties instance per visual theme, plus a CurrentTheme slot for the set in use.
 * Every set assigns the same 25 properties: graph and table backgrounds, outline and selected
 * outline, text, line, three syntax colours and four icon text colours. Every colour except the
 * selected outline has a Dimmed partner. Dimmed partners mostly repeat the RGB of their base
 * colour with only a lower alpha, so dimmed content shows partly transparent over what lies
 * beneath.
 */
using System.Drawing;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Nothing in this class chooses a theme; callers assign one of these fields, or another
    /// instance, to CurrentTheme.
    /// </summary>
    public static class ShowColumnsTheme
    {
        /// <summary>
        /// The White set uses alpha 115 for every dimmed colour, so dimmed parts stay about 45
        /// percent opaque (115/255 ≈ 0.45). The table background differs slightly from the graph
        /// background, 249 against 255 on each channel, so a table stands apart from the canvas.
        /// </summary>
        public static readonly ColumnThemeProperties WhiteTheme = new ColumnThemeProperties
        {
            SelectedOutlineColor = Color.FromArgb(0, 122, 204),

            GraphBacgroundColor = Color.FromArgb(255, 255, 255),
            DimmedGraphBacgroundColor = Color.FromArgb(115, 255, 255, 255),
            TableBackgroundColor = Color.FromArgb(249, 249, 249),
            DimmedTableBackgroundColor = Color.FromArgb(115, 249, 249, 249),

            OutlineColor = Color.FromArgb(105, 105, 105),
            DimmedOutlineColor = Color.FromArgb(115, 105, 105, 105),
            TextColor = Color.FromArgb(45, 45, 45),
            DimmedTextColor = Color.FromArgb(115, 45, 45, 45),
            LineColor = Color.FromArgb(80, 142, 252),
            DimmedLineColor = Color.FromArgb(115, 80, 142, 252),
            TextSyntaxColor = Color.FromArgb(207, 125, 55),
            DimmedTextSyntaxColor = Color.FromArgb(115, 207, 125, 55),
            NumberSyntaxColor = Color.FromArgb(50, 76, 200),
            DimmedNumberSyntaxColor = Color.FromArgb(115, 50, 76, 200),
            OtherSyntaxColor = Color.FromArgb(123, 70, 207),
            DimmedOtherSyntaxColor = Color.FromArgb(115, 123, 70, 207),

            //Icon colors
            PkTextColor = Color.FromArgb(98, 127, 255),
            DimmedPkTextColor = Color.FromArgb(115, 98, 127, 255),
            FkTextColor = Color.FromArgb(28, 118, 51),
            DimmedFkTextColor = Color.FromArgb(115, 28, 118, 51),
            AkTextColor = Color.FromArgb(204, 149, 70),
            DimmedAkTextColor = Color.FromArgb(115, 204, 149, 70),
            NullTextColor = Color.FromArgb(45, 45, 45),
            DimmedNullTextColor = Color.FromArgb(115, 45, 45, 45)
        };

        /// <summary>
        /// Every value in BlueTheme matches WhiteTheme property by property, so either gives
        /// identical column drawing. Making one differ means editing its initializer alone.
        /// </summary>
        public static readonly ColumnThemeProperties BlueTheme = new ColumnThemeProperties
        {
            SelectedOutlineColor = Color.FromArgb(0, 122, 204),

            GraphBacgroundColor = Color.FromArgb(255, 255, 255),
            DimmedGraphBacgroundColor = Color.FromArgb(115, 255, 255, 255),
            TableBackgroundColor = Color.FromArgb(249, 249, 249),
            DimmedTableBackgroundColor = Color.FromArgb(115, 249, 249, 249),

            OutlineColor = Color.FromArgb(105, 105, 105),
            DimmedOutlineColor = Color.FromArgb(115, 105, 105, 105),
            TextColor = Color.FromArgb(45, 45, 45),
            DimmedTextColor = Color.FromArgb(115, 45, 45, 45),
            LineColor = Color.FromArgb(80, 142, 252),
            DimmedLineColor = Color.FromArgb(115, 80, 142, 252),
            TextSyntaxColor = Color.FromArgb(207, 125, 55),
            DimmedTextSyntaxColor = Color.FromArgb(115, 207, 125, 55),
            NumberSyntaxColor = Color.FromArgb(50, 76, 200),
            DimmedNumberSyntaxColor = Color.FromArgb(115, 50, 76, 200),
            OtherSyntaxColor = Color.FromArgb(123, 70, 207),
            DimmedOtherSyntaxColor = Color.FromArgb(115, 123, 70, 207),

            //Icon colors
            PkTextColor = Color.FromArgb(98, 127, 255),
            DimmedPkTextColor = Color.FromArgb(115, 98, 127, 255),
            FkTextColor = Color.FromArgb(28, 118, 51),
            DimmedFkTextColor = Color.FromArgb(115, 28, 118, 51),
            AkTextColor = Color.FromArgb(204, 149, 70),
            DimmedAkTextColor = Color.FromArgb(115, 204, 149, 70),
            NullTextColor = Color.FromArgb(45, 45, 45),
            DimmedNullTextColor = Color.FromArgb(115, 45, 45, 45)
        };


        /// <summary>
        /// The Dark set drops the dimmed alpha to 65, about 25 percent opaque (65/255 ≈ 0.25), so
        /// dimmed nodes fade further than in the White set. Text and null-icon colours share one
        /// RGB, 225 on each channel, against a table background of 66 and a graph background of 37.
        /// </summary>
        public static readonly ColumnThemeProperties DarkTheme = new ColumnThemeProperties
        {
            SelectedOutlineColor = Color.FromArgb(0, 122, 204),

            GraphBacgroundColor = Color.FromArgb(37, 37, 37),
            DimmedGraphBacgroundColor = Color.FromArgb(65, 37, 37, 37),
            TableBackgroundColor = Color.FromArgb(66, 66, 66),
            DimmedTableBackgroundColor = Color.FromArgb(65, 66, 66, 66),

            OutlineColor = Color.FromArgb(105, 105, 105),
            DimmedOutlineColor = Color.FromArgb(65, 105, 105, 105),
            TextColor = Color.FromArgb(225, 225, 225),
            DimmedTextColor = Color.FromArgb(65, 225, 225, 225),
            LineColor = Color.FromArgb(80, 142, 252),
            DimmedLineColor = Color.FromArgb(65, 80, 142, 252),
            TextSyntaxColor = Color.FromArgb(214, 157, 133),
            DimmedTextSyntaxColor = Color.FromArgb(65, 214, 157, 133),
            NumberSyntaxColor = Color.FromArgb(63, 144, 204),
            DimmedNumberSyntaxColor = Color.FromArgb(65, 63, 144, 204),
            OtherSyntaxColor = Color.FromArgb(158, 130, 192),
            DimmedOtherSyntaxColor = Color.FromArgb(65, 158, 130, 192),

            //Icon colors
            PkTextColor = Color.FromArgb(110, 170, 217),
            DimmedPkTextColor = Color.FromArgb(65, 110, 170, 217),
            FkTextColor = Color.FromArgb(67, 194, 145),
            DimmedFkTextColor = Color.FromArgb(65, 67, 194, 145),
            AkTextColor = Color.FromArgb(250, 192, 143),
            DimmedAkTextColor = Color.FromArgb(65, 250, 192, 143),
            NullTextColor = Color.FromArgb(225, 225, 225),
            DimmedNullTextColor = Color.FromArgb(65, 225, 225, 225)
        };

        /// <summary>
        /// In the Print set, text, line, syntax and icon colours all share RGB 30,30,30, so key
        /// kinds and syntax are told apart only by the icon shapes and text, not by colour. Table
        /// and graph backgrounds are the same value, and the selected outline is black at alpha
        /// 175. Dimmed colours use alpha 65, except DimmedOutlineColor, which keeps 115.
        /// </summary>
        public static readonly ColumnThemeProperties PrintTheme = new ColumnThemeProperties
            {
                SelectedOutlineColor = Color.FromArgb(175, Color.Black),
                GraphBacgroundColor = Color.FromArgb(255, 255, 255),
                DimmedGraphBacgroundColor = Color.FromArgb(65, 255, 255, 255),
                TableBackgroundColor = Color.FromArgb(255, 255, 255),
                DimmedTableBackgroundColor = Color.FromArgb(65, 255, 255, 255),
                OutlineColor = Color.FromArgb(105, 105, 105),
                DimmedOutlineColor = Color.FromArgb(115, 105, 105, 105),
                TextColor = Color.FromArgb(30, 30, 30),
                DimmedTextColor = Color.FromArgb(65, 30, 30, 30),
                LineColor = Color.FromArgb(30, 30, 30),
                DimmedLineColor = Color.FromArgb(65, 30, 30, 30),
                TextSyntaxColor = Color.FromArgb(30, 30, 30),
                DimmedTextSyntaxColor = Color.FromArgb(65, 30, 30, 30),
                NumberSyntaxColor = Color.FromArgb(30, 30, 30),
                DimmedNumberSyntaxColor = Color.FromArgb(65, 30, 30, 30),
                OtherSyntaxColor = Color.FromArgb(30, 30, 30),
                DimmedOtherSyntaxColor = Color.FromArgb(65, 30, 30, 30),

                //Icon colors
                PkTextColor = Color.FromArgb(30, 30, 30),
                DimmedPkTextColor = Color.FromArgb(65, 30, 30, 30),
                FkTextColor = Color.FromArgb(30, 30, 30),
                DimmedFkTextColor = Color.FromArgb(65, 30, 30, 30),
                AkTextColor = Color.FromArgb(30, 30, 30),
                DimmedAkTextColor = Color.FromArgb(65, 30, 30, 30),
                NullTextColor = Color.FromArgb(30, 30, 30),
                DimmedNullTextColor = Color.FromArgb(65, 30, 30, 30)
            };

        /// <summary>
        /// Dimmed colours here are built with FromArgb(65, baseColor), which copies the base RGB
        /// and sets alpha 65. The selected outline, outline and line share 170 on each channel,
        /// text and icon colours share 225, and the table background and its dimmed form match
        /// those of ShapesAndColorsTheme.
        /// </summary>
        public static readonly ColumnThemeProperties ShapesAndColorsDarkTheme = new ColumnThemeProperties
            {
                SelectedOutlineColor = Color.FromArgb(170, 170, 170),

                GraphBacgroundColor = Color.FromArgb(255, 255, 255),
                DimmedGraphBacgroundColor = Color.FromArgb(65, 255, 255, 255),
                TableBackgroundColor = Color.FromArgb(90, 138, 179),
                DimmedTableBackgroundColor = Color.FromArgb(65, 90, 138, 179),

                OutlineColor = Color.FromArgb(170, 170, 170),
                DimmedOutlineColor = Color.FromArgb(65, 170, 170, 170),
                TextColor = Color.FromArgb(225, 225, 225),
                DimmedTextColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),
                LineColor = Color.FromArgb(170, 170, 170),
                DimmedLineColor = Color.FromArgb(65, 122, 122, 122),
                TextSyntaxColor = Color.FromArgb(225, 225, 225),
                DimmedTextSyntaxColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),
                NumberSyntaxColor = Color.FromArgb(225, 225, 225),
                DimmedNumberSyntaxColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),
                OtherSyntaxColor = Color.FromArgb(225, 225, 225),
                DimmedOtherSyntaxColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),

                //Icon colors
                PkTextColor = Color.FromArgb(225, 225, 225),
                DimmedPkTextColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),
                FkTextColor = Color.FromArgb(225, 225, 225),
                DimmedFkTextColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),
                AkTextColor = Color.FromArgb(225, 225, 225),
                DimmedAkTextColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225)),
                NullTextColor = Color.FromArgb(225, 225, 225),
                DimmedNullTextColor = Color.FromArgb(65, Color.FromArgb(225, 225, 225))
            };

        /// <summary>
        /// Text, syntax and icon colours are all Color.White, with dimmed forms FromArgb(65,
        /// Color.White). The outline uses 122 on each channel and the line uses 105.
        /// </summary>
        public static readonly ColumnThemeProperties ShapesAndColorsTheme = new ColumnThemeProperties
            {
                SelectedOutlineColor = Color.FromArgb(0, 122, 204),

                GraphBacgroundColor = Color.FromArgb(255, 255, 255),
                DimmedGraphBacgroundColor = Color.FromArgb(65, 255, 255, 255),
                TableBackgroundColor = Color.FromArgb(90, 138, 179),
                DimmedTableBackgroundColor = Color.FromArgb(65, 90, 138, 179),

                OutlineColor = Color.FromArgb(122, 122, 122),
                DimmedOutlineColor = Color.FromArgb(65, 122, 122, 122),
                TextColor = Color.White,
                DimmedTextColor = Color.FromArgb(65, Color.White),
                LineColor = Color.FromArgb(105, 105, 105),
                DimmedLineColor = Color.FromArgb(65, 105, 105, 105),
                TextSyntaxColor = Color.White,
                DimmedTextSyntaxColor = Color.FromArgb(65, Color.White),
                NumberSyntaxColor = Color.White,
                DimmedNumberSyntaxColor = Color.FromArgb(65, Color.White),
                OtherSyntaxColor = Color.White,
                DimmedOtherSyntaxColor = Color.FromArgb(65, Color.White),

                //Icon colors
                PkTextColor = Color.White,
                DimmedPkTextColor = Color.FromArgb(65, Color.White),
                FkTextColor = Color.White,
                DimmedFkTextColor = Color.FromArgb(65, Color.White),
                AkTextColor = Color.White,
                DimmedAkTextColor = Color.FromArgb(65, Color.White),
                NullTextColor = Color.White,
                DimmedNullTextColor = Color.FromArgb(65, Color.White)
            };

        /// <summary>
        /// Has no initializer, so it holds the type's default until a caller assigns one of the
        /// sets above.
        /// </summary>
        public static ColumnThemeProperties CurrentTheme { get; set; }
    }
}
