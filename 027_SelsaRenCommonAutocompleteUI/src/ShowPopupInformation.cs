using System.Drawing;

namespace SelsaRen.Common.AutocompleteUI
{
    /// <summary>
    /// Immutable pair of popup position and item width limit, set once through the constructor.
    /// </summary>
    internal class ShowPopupInformation
    {
        /// <summary>
        /// Specifies the location of the autocomplete popup.
        /// </summary>
        private readonly Point location;

        /// <summary>
        /// Specifies the maximum width of an autocomplete item.
        /// </summary>
        private readonly int maxWidth;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="location">Specifies the location of the autocomplete popup.</param>
        /// <param name="maxWidth">Specifies the maximum width of an autocomplete item.</param>
        public ShowPopupInformation(Point location, int maxWidth)
        {
            this.location = location;
            this.maxWidth = maxWidth;
        }

        public Point Location
        {
            get { return this.location; }
        }

        public int MaxWidth
        {
            get { return this.maxWidth; }
        }
    }
}
