using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.Source
{
	/// <summary>
	/// The rule a compiled condition runs for: the object under check, the result item, and the
	/// calls through which the condition reports a pass, a violation or an ignore.
	/// </summary>
	public interface IRuleProvider
	{
		string Name { get; set; }
		string Arguments { get; set; }
		IRuledObjectBase ActiveObject { get; set; }
		IResultsetItemProvider Result { get; set; }
		ISeverityProvider Severity { get; }

		void PassCriteria();
		void PassCriteria(object subObject);
		void PassCriteria(object subObject, string message);
		void RaiseViolation();
		void RaiseViolation(string message);
		void RaiseViolation(object subObject, string message);
		void RaiseViolation(object subObject, object context, int index, string message);
		void Ignore();
	}
}
