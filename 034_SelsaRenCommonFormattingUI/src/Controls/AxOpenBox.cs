using SelsaRen.Common.Formatting.UI.Properties;
using Janus.Windows.GridEX.EditControls;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Open box with a label, a text field, an info-tip, and an open button.
    /// </summary>
    public partial class AxOpenBox : AxControl
    {
        /// <summary>
        ///Initializes a new instance of the AxOpenBox class. 
        ///</summary>  
        public AxOpenBox()
        {
            InitializeComponent();
            // Picks the folder icon by button width, testing from the largest threshold down so
            // the first match wins. The designer fixes the button at 41, which selects
            // Folder_Open_24. Widths under 33 keep the designer's Folder_Open_16.
            if (m_btnOpen.Width >= 80)
            {
                m_btnOpen.TitleImage = CommonIcons.Folder_Open_64;
            }
            else if (m_btnOpen.Width >= 64)
            {
                m_btnOpen.TitleImage = CommonIcons.Folder_Open_48;
            }
            else if (m_btnOpen.Width >= 48)
            {
                m_btnOpen.TitleImage = CommonIcons.Folder_Open_32;
            }
            else if(m_btnOpen.Width >= 33)
            {
                m_btnOpen.TitleImage = CommonIcons.Folder_Open_24;
            }
        }

        /// <summary>
        /// Gets label.
        /// </summary>
        public Label Label
        {
            get
            {
                return m_label;
            }
        }

        /// <summary>
        /// Gets edit box for manual input.
        /// </summary>
        public EditBox EditBox
        {
            get
            {
                return m_editBox;
            }
        }

        /// <summary>
        /// Gets open button.
        /// </summary>
        public Metro.AxMetroButton OpenButton
        {
            get
            {
                return m_btnOpen;
            }
        }

        /// <summary>
        /// Gets or sets the text of the label.
        /// </summary>
        [Description("Gets or sets text.")]
        [Category("Appearance")]
        [DefaultValue("label")]
        public override string TextLeft
        {
            get
            {
                return m_label.Text;
            }
            set
            {
                m_label.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [Description("Gets or sets value.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public string Value
        {
            get
            {
                // Value is the edit box text as it stands. No check is made that it names an
                // existing path.
                return m_editBox.Text;
            }
            set
            {
                m_editBox.Text = value;
            }
        }
    }
}
