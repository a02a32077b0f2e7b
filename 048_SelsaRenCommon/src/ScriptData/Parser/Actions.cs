namespace SelsaRen.Common.ScriptData.Parser
{
	/// <summary>Define a transition into a state machine as aknowlage functions</summary>
	/// <returns>The function returns a boolean value as a set out value into 'result' object argument.</returns>
	public delegate bool ResolverDelegate(object sender, StateMachineElement element, params object[] conditions);
	/// <summary>Defines an event subscriptor instatiachted object as a prototype to event functions</summary>
	public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
}
