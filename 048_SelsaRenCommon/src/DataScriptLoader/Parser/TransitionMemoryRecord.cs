namespace SelsaRen.Common.DataScriptLoader.Parser
{
	/// <summary>The class that holds a Source State and a Trigger object data.</summary>
	public class TransitionMemoryRecord
	{
		/// <value>The state of the transition saved into the memory</value>
		public ScriptData.Parser.StateMachineElement Source;
		/// <value>The value related to the transition saved into the memory</value>
		public object Trigger { get; set; }
		/// <returns>text representation of the object instance</returns>
		public override string ToString()
		{
			// Null Source or Trigger prints as an empty part so the format always has both sides
			// of the bar.
			return string.Format("({0}) | {1}", Source != null ? Source.ToString() : "", Trigger != null ? Trigger.ToString() : "");
		}
	}
}
