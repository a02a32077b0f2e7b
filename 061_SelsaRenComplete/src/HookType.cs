namespace SelsaRen.Complete
{

	/// <summary>
	/// type of hook to create
	/// </summary>
	public enum HookType : int
	{
		/// <summary>
		/// WH_MSGFILTER = -1 = Registers THE hook procedure that monitors messages generated as a result of an input event in a dialog box, message box, menu, or scroll bar. The hook procedure can monitor messages for the current application only. 
		/// </summary>
		MessageFilter = -1,

		/// <summary>
		/// WH_JOURNALRECORD = 0 = Registers THE hook procedure that records input messages posted to the system message queue. 
		/// This hook is useful for recording macros.
		/// </summary>
		JournalRecord = 0,

		/// <summary>
		///  Registers THE hook procedure that posts messages previously recorded by a WH_JOURNALRECORD hook procedure. 
		/// </summary>
		JournalPlayback = 1,

		/// <summary>
		/// Registers THE hook procedure that monitors keystroke messages. 
		/// </summary>
		Keyboard = 2,

		/// <summary>
		/// Registers THE hook procedure that monitors message posted to the message queue. 
		/// </summary>
		GetMessage = 3,

		/// <summary>
		/// Registers THE hook procedure that monitors messages before the system sends them to the destination window procedure. 
		/// </summary>
		CallWindowProcedure = 4,

		/// <summary>
		/// Registers THE hook procedure that receives notifications useful to a CBT application. 
		/// </summary>
		Cbt = 5,

		/// <summary>
		/// Registers THE hook procedure that monitors messages generated as a result of an input event in a dialog box, message box, menu, or scroll bar. The hook procedure monitors these messages for all applications in the same desktop as the calling thread. 
		/// </summary>
		SystemMessageFilter = 6,

		/// <summary>
		/// Registers THE hook procedure that monitors mouse messages. 
		/// </summary>
		Mouse = 7,

		/// <summary>
		/// Registers THE hook procedure useful for debugging other hook procedures. 
		/// </summary>
		Debug = 9,

		/// <summary>
		/// Registers THE hook procedure that receives notifications useful to shell applications. 
		/// </summary>
		Shell = 10,

		/// <summary>
		/// Registers THE hook procedure that will be called when the application's foreground thread is about to become idle. This hook is useful for performing low priority tasks during idle time. 
		/// </summary>
		ForegroundIdle = 11,

		/// <summary>
		/// Registers THE hook procedure that monitors messages after they have been processed by the destination window procedure. 
		/// </summary>
		CallWindowProcedureRet = 12,

		/// <summary>
		/// Registers THE hook procedure that monitors low-level keyboard input events. 
		/// </summary>
		KeyboardLowLevel = 13,

		/// <summary>
		/// Registers THE hook procedure that monitors low-level mouse input events. 
		/// </summary>
		MouseLowLevel = 14
	}//HookType 	
}//Namespace SelsaRen.Complete
