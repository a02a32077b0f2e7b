namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Text marker styles
	/// </summary>
	public enum MarkerStyle
	{
		/// <summary>
		/// Another gray background, used independently of the toplevel hl
		/// </summary>
		GrayBackground = 1,
		/// <summary>
		/// Keyboard shortcut, gray background
		/// </summary>
		Shortcut = 0x02,
		/// <summary>
		/// marker with <img src="markerStyle_Bookmark.GIF"/> glyph
		/// </summary>
		Bookmark = 0x03,
		/// <summary>
		/// Underlines with blue; "Info" appearance in Tasklists
		/// </summary>
		BlueUnderline = 0x04,
		/// <summary>
		/// Squiggly red line; "Error" appearance indicating an error
		/// </summary>
		RedUnderline = 0x05,
		/// <summary>
		/// Similar to marker 5 but uses the color COLOR_GLOBALCODESENSE for the line.
		/// </summary>
		PurpleUnderline = 0x06,

		/// <summary>
		/// Blue text with a hot tracking underline - used by
		/// the Tasklist to mean jump-to-line/file/message
		/// </summary>
		ListLocation = 0x09,
		/// <summary>
		/// Squiggly green line; "MiscErrors" appearance indicating a Misc error.
		/// </summary>
		GreenUnderline = 0x0B,
		/// <summary>
		/// Tooltip only, no visual marker
		/// </summary>
		TooltipOnly = 0x0D,
		/// <summary>
		/// Yellow background, "TodoItem" glyph
		/// </summary>
		YellowBackground = 0x0F,
		/// <summary>
		/// Yellow background, no glyph.
		/// </summary>
		YellowBackground2 = 0x10,
		/// <summary>
		/// blue dotted underline
		/// </summary>
		DottedStrokeBlue = 0x12,
		/// <summary>
		/// disabled bookmark glyph
		/// </summary>
		BookmarkDisabled = 0x15,
		/// <summary>
		/// blue smart tag
		/// </summary>
		SmarttagFactoid = 0x17,
		/// <summary>
		/// such as the "Nav1, Nav2" brace matching background hl.
		/// </summary>
		SmarttagEphermal = 0x18,
		/// <summary>
		/// the "Nav1, Nav2" gray background.
		/// </summary>
		GrayBackgroundActive = 0x19,
		/// <summary>
		/// Another gray background, used independently of the toplevel hl
		/// </summary>
		GrayBackgroundDarkerText = 0x1D,
		/// <summary>
		/// Another gray background, used independently of the toplevel hl
		/// </summary>
		BlackText = 0x1E,
		/// <summary>
		/// Gray dotted underline
		/// </summary>
		DottedStrokeGray = 0x20,

		/// <summary>
		/// green background
		/// </summary>
		GreenBackground = 0x21,

		/// <summary>
		/// gray dotted underline
		/// </summary>
		DottedStrokeGray2 = 0x22,

		/// <summary>
		/// the default vs squiggly marker
		/// </summary>
		DefMarker = 0x23
	}
}
