namespace SelsaRen.Common.Metro
{
    /// <summary>
    /// State of the scroll bar thumb and track as the renderer paints them.
    /// </summary>
    public enum ScrollBarState
    {
        Normal,
        Hot,
        Active,
        Pressed,
        Disabled
    }

    /// <summary>
    /// State of a scroll bar arrow button as the renderer paints it.
    /// </summary>
    public enum ScrollBarArrowButtonState
    {
        Normal,
        Hot,
        Active,
        Pressed,
        Disabled
    }
}
