using System;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Binds two combo boxes to form a hierarchy
    /// User can select an item in child combo box only if a parent combo box already contains a valid entry.
    /// Child combo box contains all valid parent items except the one selected in the parent combo box
    /// </summary>
    internal class ComboBoxNode
    {
        /// <summary>
        /// Entry at index 0 in every combo; it is never removed and stands for "no column".
        /// </summary>
        private const string None = "(None)";
        private readonly UIComboBox comboBox;
        private readonly ComboBoxNode parentNode;
        private bool isUpdating;

        public ComboBoxNode(UIComboBox cmb, ComboBoxNode cmbParent)
        {
            comboBox = cmb;
            comboBox.DisplayMember = "Name";
            comboBox.Items.Clear();
            comboBox.Items.Add(None, null);

            parentNode = cmbParent;
            // The child listens to its parent so its choices are rebuilt whenever the parent
            // selection changes.
            if (parentNode != null)
                parentNode.comboBox.SelectedValueChanged += cmbParentNode_SelectedIndexChanged;
        }

        /// <summary>
        /// Stops a rebuild while the parent is itself clearing items, so a chain of combos
        /// refreshes one level at a time.
        /// </summary>
        private bool IsParentUpdating
        {
            get { return parentNode != null && parentNode.isUpdating; }
        }

        /// <summary>
        /// Filter combo box items
        /// </summary>
        private void cmbParentNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsParentUpdating)
                return;

            // Removing items may raise selection events; the flag lets grandchildren ignore them.
            isUpdating = true;
            var selParent = parentNode.comboBox.SelectedValue as GridEXColumn;
            var wasSelected = comboBox.SelectedValue as GridEXColumn;

            // Removes everything except "(None)" at index 0.
            while (1 < comboBox.Items.Count)
                comboBox.Items.RemoveAt(1);

            isUpdating = false;

            if (null == selParent)
            {
                // no valid items in the parent; set "none" in child node
                comboBox.SelectedIndex = 0;
                comboBox.Enabled = false;
                return;
            }

            // The child cannot keep the column the parent just took, so it falls back to "(None)".
            if (selParent == wasSelected)
                wasSelected = null;

            int newIndex = 0;
            foreach (UIComboBoxItem item in parentNode.comboBox.Items)
            {
                var col = item.Value as GridEXColumn;
                if (null != col && col != selParent)
                {
                    comboBox.Items.Add(GetColumnFriendlyName(col), col);
                    if (col == wasSelected)
                        newIndex = comboBox.Items.Count - 1;
                }
            }

            // Stays disabled when only "(None)" is left.
            comboBox.Enabled = 1 < comboBox.Items.Count;
            comboBox.SelectedIndex = newIndex;
        }

        /// <summary>
        /// Uses the Tag text when the caption is empty and the Tag is set, otherwise the caption
        /// (which may be empty).
        /// </summary>
        public static string GetColumnFriendlyName(GridEXColumn column)
        {
            return 0 == column.Caption.Length && null != column.Tag ? column.Tag.ToString() : column.Caption;
        }
    }
}
