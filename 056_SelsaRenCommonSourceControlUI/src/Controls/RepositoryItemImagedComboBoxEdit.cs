using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Accessibility;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Represents the RepositoryItemImagedComboBoxEdit class.
    /// </summary>
    [UserRepositoryItem("RegisterImagedComboBoxEdit")]
    public class RepositoryItemImagedComboBoxEdit : RepositoryItemImageComboBox
    {
        /// <summary>
        /// The custom edit name.
        /// </summary>
        public const string CustomEditName = "ImagedComboBoxEdit";


        /// <summary>
        /// Initializes the <see cref="SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit"/> class.
        /// </summary>
        static RepositoryItemImagedComboBoxEdit()
        {
            // Runs once, when this type is first used. The ImagedComboBoxEdit static constructor
            // also calls the same registration.
            RegisterImagedComboBoxEdit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit"/> class.
        /// </summary>
        public RepositoryItemImagedComboBoxEdit()
        {
        }

        /// <summary>
        /// Gets the name of the editor type.
        /// </summary>
        /// <value>The name of the editor type.</value>
        public override string EditorTypeName
        {
            get
            {
                return CustomEditName;
            }
        }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="editValue">The edit value.</param>
        /// <returns>System.String.</returns>
        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue)
        {
            return base.GetDisplayText(format, editValue);
        }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <param name="editValue">The edit value.</param>
        /// <returns>System.String.</returns>
        public override string GetDisplayText(object editValue)
        {
            // A value that matches no item would otherwise show as the null text. Returning the
            // raw value keeps free text typed into the Standard text edit style visible. Null and
            // DBNull are left to the base class.
            if (Items.GetItem(editValue) == null && editValue != null && editValue != DBNull.Value)
            {
                return Convert.ToString(editValue);
            }

            return base.GetDisplayText(editValue);
        }

        /// <summary>
        /// Registers the image combobox edit.
        /// </summary>
        public static void RegisterImagedComboBoxEdit()
        {
            var image = default(System.Drawing.Image);
            // The name, editor, repository item, view info and painter are registered together.
            // The view info supplies the free-text display and the painter supplies the
            // glyph-column background fill. No image is supplied for the entry.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName,
                typeof(ImagedComboBoxEdit),
                typeof(RepositoryItemImagedComboBoxEdit),
                typeof(ImagedComboBoxEditViewInfo),
                new ImagedComboBoxPainter(), true, image));
        }
    }
}
