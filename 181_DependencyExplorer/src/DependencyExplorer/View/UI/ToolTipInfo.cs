namespace DependencyExplorer.View.UI
{
    /// <summary>
    /// Represents a set of data required to display and operate with tooltip on an form/control
    /// </summary>
    internal class ToolTipInfo
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipInfo"/> class
        /// </summary>
        /// <param name="header">header text</param>
        /// <param name="body">body text</param>
        public ToolTipInfo(string header, string body)
        {
            // Footer keeps its initial empty string when this overload is used.
            m_tooltipHeaderText = header;
            m_tooltipBodyText = body;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipInfo"/> class
        /// </summary>
        /// <param name="header">header text</param>
        /// <param name="body">body text</param>
        /// <param name="footer">footer text</param>
        public ToolTipInfo(string header, string body, string footer)
        {
            m_tooltipHeaderText = header;
            m_tooltipBodyText = body;
            m_tooltipFooterText = footer;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipInfo"/> class
        /// </summary>
        /// <param name="body">body text</param>
        public ToolTipInfo(string body)
        {
            // Header is forced empty, so a hint built this way has no title; footer also stays
            // empty.
            m_tooltipHeaderText = string.Empty;
            m_tooltipBodyText = body;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets header text of tooltip control
        /// </summary>
        public string TooltipHeaderText
        {
            get { return m_tooltipHeaderText; }
            set { m_tooltipHeaderText = value; }
        }
        
        /// <summary>
        /// Gets or sets regular text of tooltip control
        /// </summary>
        public string TooltipBodyText
        {
            get { return m_tooltipBodyText; }
            set { m_tooltipBodyText = value; }
        }
        
        /// <summary>
        /// Gets or sets footer text of tooltip control
        /// </summary>
        public string TooltipFooterText
        {
            get { return m_tooltipFooterText; }
            set { m_tooltipFooterText = value; }
        }
        #endregion

        /// <summary>
        /// All three texts start as empty strings, but the constructors and setters accept null and
        /// store it as given.
        /// </summary>
        private string m_tooltipBodyText = string.Empty;
        private string m_tooltipFooterText = string.Empty;
        private string m_tooltipHeaderText = string.Empty;
    }
}
