using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.ObjectSyncForm
{
    /// <summary>
    /// Provide logic for status bar
    /// </summary>
    public partial class FormStatusBar : XtraUserControl
    {
        /// <summary>
        /// Overwritten by every Add call, so only the most recent label is kept here; earlier
        /// labels stay reachable only through the strip.
        /// </summary>
        private ToolStripItem m_item;

        /// <summary>
        /// Initialize a new instance o FormStatusBar class
        /// </summary>
        public FormStatusBar()
        {
            // Must run first: it creates sbInfo, which every Add method writes to.
            InitializeComponent();
        }

        /// <summary>
        /// Add ToolStripStatusLabel item to the StatusStrip control
        /// </summary>
        /// <param name="text">Indicates text that will be added under item (Label)</param>
        /// <param name="image">Indicates image that will be added as an item</param>
        /// <param name="toolTip">Indicates the tool tip messages to display when a user hover over the item</param>
        public void AddLabelItem(string text, Image image, string toolTip)
        {
            // AutoToolTip is off so the explicit tooltip shows instead of the label text; the
            // strip has ShowItemToolTips enabled.
            m_item = new ToolStripStatusLabel(text, image)
            {
                Margin = new Padding(0, 0, 0, 0),
                Size = new Size(0, 16),
                ToolTipText = toolTip,
                AutoToolTip = false
            };

            sbInfo.Items.Add(m_item);
        }

        /// <summary>
        /// Add ToolStripStatusLabel item to the StatusStrip control
        /// </summary>
        /// <param name="description">Indicates text that will be added as a description (Label)</param>
        public void AddLabelItemDescription(string description)
        {
            m_item = new ToolStripStatusLabel(description)
            {
                Margin = new Padding(0, 3, -2, 2),
                Size = new Size(0, 16),
                AutoToolTip = false
            };

            sbInfo.Items.Add(m_item);
        }

        /// <summary>
        /// Add ToolStripStatusLabel item to the StatusStrip control 
        /// </summary>
        /// <param name="text">Indicates text that will be added as a description (Label)</param>
        /// <param name="toolTip">Indicates the tool tip messages to display when a user hover over the item</param>
        public void AddLabelItemText(string text, string toolTip)
        {
            m_item = new ToolStripStatusLabel(text)
            {
                Margin = new Padding(0, 3, 10, 2),
                Size = new Size(0, 16),
                ToolTipText = toolTip,
                AutoToolTip = false
            };

            sbInfo.Items.Add(m_item);
        }

        /// <summary>
        /// Change item visible value
        /// </summary>
        /// <param name="tsi">Indicates the item which value will be changed</param>
        /// <param name="text">Indicates value that will be set</param>
        public void ChangeItemValue(ToolStripItem tsi, string text)
        {
            // Takes any item, not only one from this strip; a null item throws
            // NullReferenceException.
            tsi.Text = text;
        }

        /// <summary>
        /// Provides current item
        /// </summary>
        public ToolStripItem Item()
        {
            // Null until one of the Add methods runs; afterwards always the label added last, so a
            // caller holding it must re-read this after any later add.
            return m_item;
        }
    }
}
