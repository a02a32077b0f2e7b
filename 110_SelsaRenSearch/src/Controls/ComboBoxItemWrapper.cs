/*
 * Holds one combo box entry: display text, an arbitrary value, an optional image and a separator
 * flag. The constructors chain, so each longer one sets the shorter one's fields first and then
 * adds its own.
 */
using System;
using System.Drawing;

namespace SelsaRen.Search.Controls
{
    public class ComboBoxItemWrapper
    {
        public string Text { get; set; }
        public Object Value { get; set; }
        public Image Image { get; set; }
        public bool IsSeparator { get; set; }
        /// <summary>
        /// Starts at 1. SearchUIHelper sets 3 for system databases and -1 for separator entries.
        /// </summary>
        public int ImageIndex { get; set; } = 1;
        

        public ComboBoxItemWrapper()
        {

        }

        public ComboBoxItemWrapper(string Text)
        {
            this.Text = Text;           
        }

        public ComboBoxItemWrapper(string Text, object Value) : this(Text)
        {
            this.Value = Value; 
        }

        public ComboBoxItemWrapper(string Text, object Value, Image Image) : this(Text, Value)
        {
            this.Image = Image;
        }

        public override string ToString()
        {
            // List controls show this text. The separator handlers in SearchUIHelper find
            // separators by comparing it with "-". A null Text gives null here.
            return Text;
        }
    }
}
