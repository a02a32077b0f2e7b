namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Handles console output sent by DataCompare and SqlDataCompare
	/// </summary>
	public delegate void DelegateOnConsoleWriteLine(string str);
}
