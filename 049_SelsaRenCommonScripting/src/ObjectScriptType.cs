/*
 * Script kinds with explicit values from 2 to 4; IScriptingOptions.ScriptType holds one of them.
 */
namespace SelsaRen.Common.Scripting {
	public enum ObjectScriptType
	{
		Sync=2,
		Show=3,
		Parser=4
	}
}
