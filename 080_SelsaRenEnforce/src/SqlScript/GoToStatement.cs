/*
 * Resolves a GOTO to the label it jumps to, searching the labels of its own batch.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    /// <summary>
	/// Represents the keyword GoTo
	/// </summary>
    public sealed class GoToStatement : Statement
    {
		public GoToStatement(StatementBuilder builder) : base(builder)
		{
		} //ctor

		public LabelStatement ToLabel => LazyLoadedLabel();

		private LabelStatement LazyLoadedLabel()
		{
			string s = Stick.Text(".//object_name_base");

			// Names are compared without regard to case and the first match wins; a blank target
			// or no matching label gives null.
			if (!string.IsNullOrWhiteSpace(s))
				foreach (LabelStatement label in Batch.Labels)
					if (string.Compare(s, label.Name, true) == 0)
						return label;

			return null;
		} //LazyLoadedLabel()
	} //class GoToStatement
} //namespace SelsaRen.Enforce.SqlScript
