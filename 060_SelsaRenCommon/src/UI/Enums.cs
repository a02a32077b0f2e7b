namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Background colors
    /// </summary>
    public enum BackColorType
    {
        /// <summary>
        /// Values are explicit, so inserting a member does not shift the existing numbers.
        /// </summary>
        Control = 0,
        Grid = 1,
        Button = 2,
        Ribbon = 3,
        RibbonMenu = 4,
        Menu = 5,
        Status = 6,
        /// <summary>
        /// The only member that does not name a UI element.
        /// </summary>
        Inverted = 7,
        Light = 8,

        /// <summary>
        /// No background to theme against: the icon keeps its own colours.
        /// </summary>
        None = 9,

        /// <summary>
        /// The name the unit-test icons (134) use for the control's own back colour
        /// </summary>
        Background = Control
    }

    /// <summary>
    /// Defines desired icon size
    /// </summary>
    public enum IconSize
    {
        /// <summary>
        /// 16x16
        /// </summary>
        Small = 0,

        /// <summary>
        /// 32x32
        /// </summary>
        Medium = 1,

        /// <summary>
        /// 48x48 or 64x64 for High DPI Support
        /// </summary>
        Large = 2,

        /// <summary>
        /// 48x48
        /// </summary>
        Large48 = 3,

        /// <summary>
        /// 64x64
        /// </summary>
        Large64 = 4,

        /// <summary>
        /// 128x128
        /// </summary>
        Large128
    };
}
