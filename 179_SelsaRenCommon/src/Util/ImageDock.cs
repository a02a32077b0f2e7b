namespace SelsaRen.Common.Util
{
    /// <summary>
    /// States where the image should be "docked" in relation to the bounding box provided
    /// </summary>
    public enum ImageDock : int
    {

        /// <summary>
        /// Above the bounding box, left edge
        /// </summary>
        Up,

        /// <summary>
        /// Below the bounding box, left edge
        /// </summary>
        Down,

        /// <summary>
        /// Left of the bounding box, top edge
        /// </summary>
        Left,

        /// <summary>
        /// Right of the bounding box, top edge
        /// </summary>
        Right,

        /// <summary>
        /// Left of the bounding box, above
        /// </summary>
        UpLeft,

        /// <summary>
        /// Right of the bounding box, above
        /// </summary>
        UpRight,

        /// <summary>
        /// Left of the bounding box, below
        /// </summary>
        DownLeft,

        /// <summary>
        /// Right of the bounding box, below
        /// </summary>
        DownRight,

        /// <summary>
        /// Aligned to center of the bounding box (note: that this doesn't mean that the icon
        /// will be centered on the text)
        /// </summary>
        Center
    }
}
