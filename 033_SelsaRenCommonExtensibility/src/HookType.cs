namespace SelsaRen.Common.Extensibility
{
	/// <summary>
	/// Values follow the Windows hook ids: MessageFilter is -1, JournalRecord is 0, and the rest
	/// count upward. Debug is pinned at 9, and MouseLowLevel ends at 14.
	/// </summary>
	internal enum HookType
	{
		///<summary>
		///Hook type MESSAGEFILTER.
		///</summary>
		MessageFilter = -1,
		/// <summary>
		/// Hook type JOURNALRECORD.
		/// </summary>
		JournalRecord,
		/// <summary>
		/// Hook type JOURNALPLAYBACK.
		/// </summary>
		JournalPlayback,
		/// <summary>
		/// Hook type KEYBOARD.
		/// </summary>
		Keyboard,
		/// <summary>
		/// Hook type GETMESSAGE.
		/// </summary>
		GetMessage,
		/// <summary>
		/// Hook type CALLWNDPROC.
		/// </summary>
		CallWindowProcedure,
		/// <summary>
		/// Hook type CBT.
		/// </summary>
		Cbt,
		/// <summary>
		/// Hook type SYSTEMMESSAGEFILTER.
		/// </summary>
		SystemMessageFilter,
		/// <summary>
		/// Hook type MOUSE.
		/// </summary>
		Mouse,
		/// <summary>
		/// Hook type DEBUG.
		/// </summary>
		Debug = 9,
		/// <summary>
		/// Hook type SHELL.
		/// </summary>
		Shell,
		/// <summary>
		/// Hook Type Foreground Idle
		/// </summary>
		ForegroundIdle,
		/// <summary>
		/// undocumented hook type called after CallWindowProcedure
		/// </summary>
		CallWindowProcedureRet,	
		/// <summary>
		/// low level (global) keyboard hook
		/// </summary>
		KeyboardLowLevel,
		/// <summary>
		/// low level (global) mouse hook
		/// </summary>
		MouseLowLevel
	}	
}
