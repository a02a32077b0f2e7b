using System.Drawing;

namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>
	/// Structure representing tooltip info
	/// </summary>
	public class ToolTipInfo
	{
		#region Fields

		/// <summary>
		/// Tooltip footer icon
		/// </summary>
		private readonly int m_tooltipFooterImage = -1;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets tooltip body text
		/// </summary>
		public string TooltipBodyText { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets tooltip footer text
		/// </summary>
		public string TooltipFooterText { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets tooltip header text
		/// </summary>
		public string TooltipHeaderText { get; set; } = string.Empty;

		/// <summary>
		/// Gets tooltip footer image
		/// </summary>
		public Image TooltipFooterImage => Images.Instance[(Png16)m_tooltipFooterImage];

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="header">The header of the tooltip</param>
		/// <param name="body">The body of the tooltip</param>
		public ToolTipInfo(string header, string body)
		{
			// The footer text stays empty here, so only header and body are shown.
			TooltipHeaderText = header;
			TooltipBodyText = body;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="header">The header of the tooltip</param>
		/// <param name="body">The body of the tooltip</param>
		/// <param name="footer">The footer of the tooltip</param>
		public ToolTipInfo(string header, string body, string footer)
		{
			// All three parts are set; the footer image still comes from the fixed index held in
			// the field.
			TooltipHeaderText = header;
			TooltipBodyText = body;
			TooltipFooterText = footer;
		}

		/// <summary>
		/// Constructor without tooltip header
		/// </summary>
		/// <param name="body">The body of the tooltip</param>
		public ToolTipInfo(string body)
		{
			// The header is set to empty rather than left null, so callers can read it without a
			// null check.
			TooltipHeaderText = string.Empty;
			TooltipBodyText = body;
		}

		#endregion
	}
}
