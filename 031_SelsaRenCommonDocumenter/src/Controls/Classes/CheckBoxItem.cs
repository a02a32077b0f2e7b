using System.ComponentModel;
using System.Drawing;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Class for specifying CheckBox data for html properies
    /// </summary>
    public class CheckBoxItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxItem" /> class.
        /// </summary>
        /// <param name="propertyDisplayName">Displayed text</param>
        /// <param name="propertyTooltip">Displayed tooltip data</param>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="propertyColor">Color of the displayed text</param>
        /// <param name="indent">Makes the displayed text indented</param>
        public CheckBoxItem(string propertyDisplayName,TooltipItem propertyTooltip,
            string propertyName, Color propertyColor, bool indent)
        {
            // Values are stored as given and none is checked, so a null tooltip or name stays
            // null. Indent and PropertyColor only describe how the text is shown.
            PropertyDisplayName = propertyDisplayName;
            PropertyTooltip = propertyTooltip;
            PropertyName = propertyName;
            PropertyColor = propertyColor;
            Indent = indent;
        }

        /// <summary>
        /// Indicates that text will be indent
        /// </summary>
        [Description("Indicates that text will be indent")]
        public bool Indent { get; set; }

        /// <summary>
        /// Gets or sets the color of the displayed text.
        /// </summary>
        [Description("Color of the displayet text.")]
        public Color PropertyColor { get; set; }

        /// <summary>
        /// Gets or sets the displayed text.
        /// </summary>
        [Description("Displayed textl.")]
        public string PropertyDisplayName { get; set; }

        /// <summary>
        /// Name of the property
        /// </summary>
        [Description("Name of the property.")]
        public string PropertyName { get; set; }

        /// <summary>
        /// Displayed tooltip data
        /// </summary>
        [Description("Displayed tooltip data.")]
        public TooltipItem PropertyTooltip { get; set; }
    }
}
