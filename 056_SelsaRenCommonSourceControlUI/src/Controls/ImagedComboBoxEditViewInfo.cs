using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Represents the custom user control Imaged ComboBox.
    /// </summary>
    public class ImagedComboBoxEditViewInfo : ImageComboBoxEditViewInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.Controls.ImagedComboBoxEditViewInfo"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public ImagedComboBoxEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        /// <summary>
        /// Handles the <see cref="BaseEdit.EditValueChanged"/> event.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // Runs after the base update. A null or null-text display is replaced by the raw value
            // only when that value is non-null and matches no item, so values outside the list
            // stay visible.
            if (fDisplayText == null || fDisplayText == Item.NullText)
            {
                if (Item.Items.GetItem(EditValue) == null && EditValue != null)
                {
                    fDisplayText = System.Convert.ToString(EditValue);
                }
            }
        }
    }
}
