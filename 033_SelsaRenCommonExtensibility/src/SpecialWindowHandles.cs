namespace SelsaRen.Common.Extensibility
{
	/// <summary>
	/// Special window handles
	/// </summary>
	public enum SpecialWindowHandles : int
	{
		/// <summary>
		/// A placeholder value that is used for the hWndInsertAfter parameter in a call to 
		/// the SetWindowPos function
		/// </summary>
		HWND_TOP = 0,
		/// <summary>
		/// A placeholder value that is used for the hWndInsertAfter parameter in a call to 
		/// the SetWindowPos function
		/// </summary>
		HWND_BOTTOM = 1,
		/// <summary>
		/// An undocumented placeholder value that is used for the hWndInsertAfter parameter in a call to
		/// the SetWindowPos function.
		/// </summary>
		HWND_TOPMOST = -1,
		/// <summary>
		/// An undocumented placeholder value that is used for the hWndInsertAfter parameter in a call to
		/// the SetWindowPos function.
		/// </summary>
		HWND_NOTOPMOST = -2
	}
}
