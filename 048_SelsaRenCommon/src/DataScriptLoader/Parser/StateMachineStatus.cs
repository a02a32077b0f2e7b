namespace SelsaRen.Common.DataScriptLoader.Parser
{
	/// <summary>Defines the internal state machine operation mode in the syntax parser.</summary>
	/// <remarks>The states defines the several modes the internal state machine need to perform following a source of SQL I/O Stream text.</remarks>
	public enum StateMachineStatus
	{
		/// <summary>The state machine is on or idle and performs no type of task. Error or Accept states can lap on this mode.</summary>
		None,
		/// <summary>The state machine is ready and performs no task.</summary>
		Ready,
		/// <summary>The state machine is parsing the source of SQL I/O Stream text and it is verified during the recording process.</summary>
		Running,
		/// <summary>The state machine is performed a parse task parsing the source of SQL I/O Stream text and it is accepted.</summary>
		Accepted,
		/// <summary>The state machine is performed a parse task parsing the source of SQL I/O Stream text and it is not accepted.</summary>
		Error
	}
}
