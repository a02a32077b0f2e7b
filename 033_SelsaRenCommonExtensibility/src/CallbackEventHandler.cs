namespace SelsaRen.Common.Extensibility
{
	/// <summary>
	/// Handler for callback events
	/// </summary>
	internal delegate void CallbackEventHandler(object sender, CallbackEventArgs e);
}
