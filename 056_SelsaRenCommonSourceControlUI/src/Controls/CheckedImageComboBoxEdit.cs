using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// A checked combo box whose items carry an image, read from the row's image member.
    /// </summary>
    public class CheckedImageComboBoxEdit : CheckedComboBoxEdit
    {
        public CheckedImageComboBoxEdit() : base(new RepositoryItemCheckedImageComboBoxEdit())
        {
        }

        public new RepositoryItemCheckedImageComboBoxEdit Properties => (RepositoryItemCheckedImageComboBoxEdit)base.Properties;

        /// <summary>
        /// Whether the items are schemas (set by the object filter's schema list).
        /// </summary>
        public bool IsSchemaList { get; set; }
    }

    public class RepositoryItemCheckedImageComboBoxEdit : RepositoryItemCheckedComboBoxEdit
    {
        public string ImageMember { get; set; }

        public Image GetItemImage(int index)
        {
            if (index < 0 || index >= Items.Count || string.IsNullOrEmpty(ImageMember))
                return null;
            var property = System.ComponentModel.TypeDescriptor.GetProperties(Items[index].Value)[ImageMember];
            return property?.GetValue(Items[index].Value) as Image;
        }
    }
}
