namespace FastColoredTextBoxNS.Controls
{
    using System;

    /// <summary>
    /// Indices of styles
    /// </summary>
    [Flags]
    public enum StyleIndex : ushort
    {
        /// <summary>
        /// Not set style
        /// </summary>
        None = 0,

        /// <summary>
        /// Index of style 0 (TextStyle)
        /// </summary>
        Style0 = 1,

        /// <summary>
        /// Index of style 1 (MarkerStyle)
        /// </summary>
        Style1 = 2,

        /// <summary>
        /// Index of style 2
        /// </summary>
        Style2 = 4,

        /// <summary>
        /// Index of style 3
        /// </summary>
        Style3 = 8,

        /// <summary>
        /// Index of style 4
        /// </summary>
        Style4 = 16,

        /// <summary>
        /// Index of style 5
        /// </summary>
        Style5 = 32,

        /// <summary>
        /// Index of style 6
        /// </summary>
        Style6 = 64,

        /// <summary>
        /// Index of style 7
        /// </summary>
        Style7 = 128,

        /// <summary>
        /// Index of style 8
        /// </summary>
        Style8 = 256,

        /// <summary>
        /// Index of style 9
        /// </summary>
        Style9 = 512,

        /// <summary>
        /// Index of style 10
        /// </summary>
        Style10 = 1024,

        /// <summary>
        /// Index of style 11
        /// </summary>
        Style11 = 2048,

        /// <summary>
        /// Index of style 12
        /// </summary>
        Style12 = 4096,

        /// <summary>
        /// Index of style 13
        /// </summary>
        Style13 = 8192,

        /// <summary>
        /// Index of style 14
        /// </summary>
        Style14 = 16384,

        /// <summary>
        /// Index of style 15
        /// </summary>
        Style15 = 32768,

        /// <summary>
        /// All 16 styles (for creating mask)
        /// </summary>
        All = 65535
    }
}
