using System;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Class for specifying ComboBox data for the html properies
    /// </summary>
    public class ComboBoxItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxItem" /> class.
        /// </summary>
        /// <param name="text">String Item.</param>
        /// <param name="tag">Value of the Item.</param>
        public ComboBoxItem(string text, Object tag)
        {
            // Text has no setter and is private, so the caption is fixed here and list controls
            // can read it only through ToString.
            Text = text;
            Tag = tag;
        }

        /// <summary>
        /// Gets or sets the value of the item.
        /// </summary>
        public Object Tag { get; set; }

        /// <summary>
        /// Gets or sets string item.
        /// </summary>
        private string Text{ get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString() => Text;
    }
}
