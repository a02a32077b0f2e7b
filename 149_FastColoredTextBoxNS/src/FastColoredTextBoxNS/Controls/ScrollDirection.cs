namespace FastColoredTextBoxNS.Controls
{
    using System;

    /// <summary>
    /// Scroll direction for auto scroll
    /// </summary>
    [Flags]
    public enum ScrollDirection : ushort
    {
        /// <summary>
        /// None direction
        /// </summary>
        None = 0,

        /// <summary>
        /// Scroll left
        /// </summary>
        Left = 1,

        /// <summary>
        /// Scroll right
        /// </summary>
        Right = 2,

        /// <summary>
        /// Scroll up
        /// </summary>
        Up = 4,

        /// <summary>
        /// Scroll down
        /// </summary>
        Down = 8
    }
}
