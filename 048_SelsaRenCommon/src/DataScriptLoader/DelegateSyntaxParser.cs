using SelsaRen.Common.ScriptData.Parser;

namespace SelsaRen.Common.DataScriptLoader
{
	/// <summary>Prepare a delegate object to subscribe a function that initiates the progress bar of the calling application.</summary>
	/// <param name="max">The maximum value of the progress bar.</param>
	public delegate void OnInitProgress(int max);
	/// <summary>Prepare a delegate object to subscribe a function that increments the step in the progress bar in the calling application.</summary>
	/// <param name="text">The text shown for the current progress step.</param>
	/// <param name="step">The step to increment the progress bar by.</param>
	public delegate void OnIncrementProgress(string text, int step);
	/// <summary>Prepare a delegate object to subscribe a function that is called when a parse error occurs.</summary>
	/// <param name="error">The error message.</param>
	public delegate void OnParseError(string error);
}
