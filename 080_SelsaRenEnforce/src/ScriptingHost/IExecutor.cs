namespace SelsaRen.Enforce.ScriptingHost
{
	/// <summary>
	/// Implemented by the classes CreateExecutor compiles: Execute runs the method body.
	/// </summary>
	public interface IExecutor
	{
		void Execute();
	}
}
