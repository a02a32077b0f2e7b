using System;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI;
using IconsExtensions = SelsaRen.Common.UI.IconsExtensions;

namespace DependencyExplorer.View.UI
{
    internal partial class ToolTipControl : XtraUserControl
    {
        #region Construction & destructor
        /// <summary>
        /// Milliseconds the hint stays visible before it closes, 8000 being eight seconds; applied
        /// in both constructors right after the designer code creates the controller.
        /// </summary>
        private const int AUTO_POP_DELAY = 8000;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipControl"/> with no ToolTip info set
        /// </summary>
        public ToolTipControl()
        {
            InitializeComponent();
            tipControler.AutoPopDelay = AUTO_POP_DELAY;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipControl"/> with the specified tooltip info
        /// </summary>
        /// <param name="info"><see cref="ToolTipInfo">tooltip info</see> used for showing the tooltip</param>
        public ToolTipControl(ToolTipInfo info)
        {
            InitializeComponent();
            tipControler.AutoPopDelay = AUTO_POP_DELAY;
            SetTip(info);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets tip header text shown in the ToolTip
        /// </summary>
        public string TipHeaderText
        {
            get { return m_tipHeaderText; }
            set { m_tipHeaderText = value; }
        }
        private string m_tipHeaderText = string.Empty;

        /// <summary>
        /// Gets or sets tip body text shown in the ToolTip
        /// </summary>
        public string TipBodyText
        {
            get { return m_tipBodyText; }
            set { m_tipBodyText = value; }
        }
        private string m_tipBodyText = string.Empty;
        #endregion

        #region Protected overridden methods
        /// <summary>
        /// Base handler is not called, so BackColorChanged subscribers are not raised; the override
        /// only reapplies the icon and texts.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            //If BackColor of the control is changed, refresh the tooltip icon and texts
            UpdateTooltip();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the tip header and body text shown in the tooltip
        /// </summary>
        /// <param name="header">tooltip header text</param>
        /// <param name="body">tooltip body text</param>
        public void SetTip(string header, string body)
        {
            TipHeaderText = header;
            TipBodyText = body;
            UpdateTooltip();
        }

        /// <summary>
        /// Sets the tip with no header text and only shows the specified body text in the tooltip
        /// </summary>
        /// <param name="body">tooltip body text</param>
        public void SetTip(string body)
        {
            TipHeaderText = string.Empty;
            TipBodyText = body;
            UpdateTooltip();
        }

        /// <summary>
        /// Sets the tip based on the tooltip info
        /// </summary>
        /// <param name="info"><see cref="ToolTipInfo">tooltip info</see></param>
        public void SetTip(ToolTipInfo info)
        {
            // Writes the backing fields directly, skipping the property setters; the footer text
            // in the info is not used by this control. A null info throws here.
            m_tipHeaderText = info.TooltipHeaderText;
            m_tipBodyText = info.TooltipBodyText;
            UpdateTooltip();
        }
        #endregion

        #region Overridden protected methods
        /// <summary>
        /// Reapplies the tip once the control is loaded, so texts set before the handle existed are
        /// shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateTooltip();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sets the picture on the picture box
        /// </summary>
        private void SetPictureBox()
        {
            // The icon is reassigned on every update, not only once at construction.
            tooltipImage.Appearance.Image = Icons.Help.Small();
        }
             
        /// <summary>
        /// Updates the control to show changed information
        /// </summary>
        private void UpdateTooltip()
        {
            SetPictureBox();
            // Body goes to ToolTip and header to ToolTipTitle; an empty header shows the hint
            // without a title.
            tooltipImage.ToolTip = m_tipBodyText;
            tooltipImage.ToolTipTitle = m_tipHeaderText;
        }
        #endregion
    }
}
