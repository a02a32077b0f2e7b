/*
 * Holds the header, body and footer text, an optional footer image and a warning flag for a
 * tooltip-style user control. The two SetTip overloads overwrite all five values together and then
 * call UpdateTooltip. Loading the control calls UpdateTooltip again, so values set before load are
 * applied then. Setting the properties directly does not call UpdateTooltip.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.DependencyViewer.Imaging;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
    internal partial class ToolTipControl : UserControl
    {
        private const int AUTO_POP_DELAY = 8000;
        /// <summary>
        /// The text fields start as empty strings rather than null.
        /// </summary>
        private string m_tipBodyText = string.Empty;
        private string m_tipFooterText = string.Empty;
        private string m_tipHeaderText = string.Empty;
        private bool m_tipWarnning;
        private Image m_tipFooterImage;

        public bool TipWarnning
        {
            get { return m_tipWarnning; }
            set { m_tipWarnning = value; }
        }

        public Image TipFooterImage
        {
            get { return m_tipFooterImage; }
            set { m_tipFooterImage = value; }
        }

        public string TipBodyText
        {
            get { return m_tipBodyText; }
            set { m_tipBodyText = value; }
        }

        public string TipFooterText
        {
            get { return m_tipFooterText; }
            set { m_tipFooterText = value; }
        }

        public string TipHeaderText
        {
            get { return m_tipHeaderText; }
            set { m_tipHeaderText = value; }
        }

        #region Public methods

        /// <summary>
        /// A plain tip clears the footer text and image and turns the warning flag off, so nothing
        /// from an earlier warning tip carries over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetTip(string header, string body)
        {
            TipHeaderText = header;
            TipBodyText = body;
            TipFooterText = string.Empty;
            TipFooterImage = null;
            TipWarnning = false;

            UpdateTooltip();
        }

        /// <summary>
        /// A warning tip gets its footer image from the shared Images instance by its Png16 key,
        /// and it always sets the warning flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetTip(string header, string body, string footer, Png16 footerImage)
        {
            TipHeaderText = header;
            TipBodyText = body;
            TipFooterText = footer;
            TipFooterImage = Images.Instance[footerImage];
            TipWarnning = true;

            UpdateTooltip();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs the base OnLoad first so Load event handlers fire, then refreshes with the stored
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            UpdateTooltip();
        }

        #endregion

        #region Private methods

        private void SetPictureBox()
        {
        }


        private void UpdateTooltip()
        {
        }
        #endregion
    }
}
