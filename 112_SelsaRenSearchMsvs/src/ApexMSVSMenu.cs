using System.Drawing;

namespace SelsaRen.Search.Msvs
{
    /// <summary>
    /// Class that represents Tools menu typically
    /// </summary>
    public class ApexMSVSMenu
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        public Image Icon { get; set; }

        /// <summary>
        /// Gets or sets whether a separator is placed before it
        /// </summary>
        public bool HasSeparatorBeforeIt { get; set; }

        /// <summary>
        /// Gets or sets whether it is in the context menu
        /// </summary>
        public bool IsInDatabaseContextMenu { get; set; }

        /// <summary>
        /// Gets or sets whether it is in the object context menu
        /// </summary>
        public bool IsInObjectContextMenu { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Empty constructor
        /// </summary>
        public ApexMSVSMenu()
        {
        }

        #endregion
    }
}
