/*
 * Base for hints identified only by a fixed name string. That name is both the display text and
 * the value matched against partial input, while qualified object names never match.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal abstract class NamedHint : BaseHint
    {
        /// <summary>
        /// This form creates a hint with no parent.
        /// </summary>
        protected NamedHint(string name, HintType hintType, HintDataSource dataSource)
            : base(hintType, dataSource, null)
        {
            this.name = name;
        }

        protected NamedHint(string name, HintType hintType, IHint parent, HintDataSource dataSource)
            : base(hintType, dataSource, parent)
        {
            this.name = name;
        }
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            return false;
        }
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(name, partialName, true, isQuotedName);
		}
		public override string DisplayName
		{
			get { return name; }
		}

        /// <summary>
        /// Protected so subclasses can read the name; it is assigned only in the constructors here.
        /// </summary>
        protected string name;
    }
}
