using Janus.Windows.GridEX;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// A grid column as the field chooser lists it: its caption and description, and whether it is shown.
    /// </summary>
    public class ColumnItem
    {
        public ColumnItem(GridEXColumn column)
        {
            ColumnKey = column.Key;
            ColumnName = column.Caption;
            Description = column.Description;
            IsChecked = column.Visible;
        }

        public string ColumnKey { get; private set; }

        public string ColumnName { get; private set; }

        public string Description { get; private set; }

        internal bool IsChecked { get; set; }
    }
}
