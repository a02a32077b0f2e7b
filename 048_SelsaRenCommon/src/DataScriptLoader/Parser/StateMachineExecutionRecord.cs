using System;

namespace SelsaRen.Common.DataScriptLoader.Parser
{
	/// <summary>The class that holds records for each state changed event in the syntax parsing core.</summary>
	public class StateMachineExecutionRecord
	{
		/// <value>The timestamp of the state changed event</value>
		public DateTime TimeStamp;
		/// <value>The state of the state machine before the state changed event</value>
		public ScriptData.Parser.StateMachineElement Previous;
		/// <value>The description for the state changed event in a timestamp</value>
		public String Description;
		/// <returns>text representation of the object instance</returns>
		public override string ToString()
		{
			// Day-first timestamp without milliseconds; records within the same second print with
			// equal times.
			return string.Format("[{0:dd.MM.yyyy. HH:mm:ss}] Source:{1} | {2}", TimeStamp, Previous, Description);
		}
	}
}
