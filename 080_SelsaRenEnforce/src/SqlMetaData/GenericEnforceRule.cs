using SelsaRen.Enforce.Source;

namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// Base class of a compiled rule condition for objects of type T. The condition reads
	/// ActiveObject and reports through RaiseViolation, PassCriteria or Ignore.
	/// </summary>
	public abstract class GenericEnforceRule<T> where T : class
	{
		protected GenericEnforceRule(IRuleProvider rule)
		{
			Rule = rule;
		}

		public IRuleProvider Rule { get; private set; }

		public T ActiveObject
		{
			get { return Rule.ActiveObject as T; }
		}

		public string Arguments
		{
			get { return Rule.Arguments; }
		}

		public IResultsetItemProvider Result
		{
			get { return Rule.Result; }
		}

		public void PassCriteria()
		{
			Rule.PassCriteria();
		}

		public void PassCriteria(object subObject)
		{
			Rule.PassCriteria(subObject);
		}

		public void PassCriteria(object subObject, string message)
		{
			Rule.PassCriteria(subObject, message);
		}

		public void RaiseViolation()
		{
			Rule.RaiseViolation();
		}

		public void RaiseViolation(string message)
		{
			Rule.RaiseViolation(message);
		}

		public void RaiseViolation(object subObject, string message)
		{
			Rule.RaiseViolation(subObject, message);
		}

		public void RaiseViolation(object subObject, object context, int index, string message)
		{
			Rule.RaiseViolation(subObject, context, index, message);
		}

		public void Ignore()
		{
			Rule.Ignore();
		}
	}
}
