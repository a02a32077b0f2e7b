/*
 * Represents a built-in variable as a Variable hint that is never quoted and has no children.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class SystemVariableHint : NamedHint
    {
        public SystemVariableHint(string name, HintDataSource hintDataSource)
            : base(name, HintType.Variable, hintDataSource) {
        }

        public override string Description {
            get { return string.Empty; }
        }

        public override bool HasChilds {
            get { return false; }
        }

        internal override bool IsAllowedQuoteName {
            get { return false; }
        }

        /// <summary>
        /// An empty or null partial name matches every system variable. Otherwise the name is
        /// compared, with no @@ exclusion as in VariableHint.
        /// </summary>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName) {
            return string.IsNullOrEmpty(partialName) ||
                   CheckOnPartialName(name, partialName, true, isQuotedName);
        }

        /// <summary>
        /// The full name has only a Name part, taken from DisplayName, with no schema, database or
        /// server part.
        /// </summary>
        internal override ObjectName GetFullName(out ObjectNamePart[] parts) {
            var objectName = new ObjectName();
            objectName.Name = DisplayName;
            parts = new[] { ObjectNamePart.Name };
            return objectName;
        }

        internal override void LoadSubItems() {
        }
    }
}
