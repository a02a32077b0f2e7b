namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Returns whether validation passed, so callers can stop before saving.
	/// </summary>
	public interface IValidateNotification
	{
		/// <summary>
		/// Starts a validation on a control that derives from BaseUserControl
		/// </summary>
		/// <returns></returns>
		bool ValidateNotification();
	}
}
