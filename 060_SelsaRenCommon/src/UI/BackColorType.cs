namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Declaring what kind of Backcolor should we apply to our controls/buttons.
    /// </summary>
    public enum BackColorType
    {
        /// <summary>
        /// Values are fixed explicitly so stored or cast numbers keep their meaning if members are
        /// reordered.
        /// </summary>
        Control = 0,
        Grid = 1,
        Button = 2,
        Ribbon = 3,
        RibbonMenu = 4,
        Menu = 5,
        Status = 6,
        Inverted = 7
    }
}
