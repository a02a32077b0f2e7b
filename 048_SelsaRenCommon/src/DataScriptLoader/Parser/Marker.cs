using System;

namespace SelsaRen.Common.DataScriptLoader.Parser
{
	/// <summary>The flags that specifies when the recording process is started and ended.</summary>
	[Flags]
	public enum Marker {
		/// <summary>The option specifies that the recording process is off, or the internal state machine is
		/// on its Ready State or is requested to be in this state during the file type sniff.</summary>
		None = 0,
		/// <summary>The option specifies that internal state machine is in a state when the BLOB data recording
		/// process is starting, e.g from the SET statement (set of Flags :BeginRecording).</summary>
		BeginRecording = 1,
		/// <summary>The option specifies that internal state machine is in a state when it should end the BLOB data
		/// recording process, e.g after the SET statement (set of Flags |EndRecording ).</summary>
		EndRecording = 2
	}
}
