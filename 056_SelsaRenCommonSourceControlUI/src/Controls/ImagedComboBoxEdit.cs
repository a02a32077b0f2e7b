using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Represents the User Control ImagedComboBoxEdit.
    /// </summary>
    [ToolboxItem(true)]
    [Description("ImageComboBoxEdit with Standard TextEditStyle support.")]
    public class ImagedComboBoxEdit : ImageComboBoxEdit
    {
        /// <summary>
        /// Registers the User Control ImagedComboBoxEdit.
        /// </summary>
        static ImagedComboBoxEdit()
        {
            // Registering here makes sure the editor is known to DevExpress before the first
            // instance is built, even if RepositoryItemImagedComboBoxEdit has not been touched
            // yet.
            RepositoryItemImagedComboBoxEdit.RegisterImagedComboBoxEdit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.Controls.ImagedComboBoxEdit"/> class.
        /// </summary>
        public ImagedComboBoxEdit()
        {
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImagedComboBoxEdit Properties
        {
            get
            {
                // The registration pairs this control with RepositoryItemImagedComboBoxEdit. The
                // as-cast returns null if the base properties are any other repository item type.
                return base.Properties as RepositoryItemImagedComboBoxEdit;
            }
        }

        /// <summary>
        /// Gets the name of the editor type.
        /// </summary>
        /// <value>The name of the editor type.</value>
        public override string EditorTypeName
        {
            // Must equal RepositoryItemImagedComboBoxEdit.CustomEditName so the editor and its
            // registration entry are looked up under the same name.
            get { return "ImagedComboBoxEdit"; }
        }
    }
}
