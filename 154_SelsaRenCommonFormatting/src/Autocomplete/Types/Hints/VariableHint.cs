/*
 * Represents a variable taken from the script. Its description is stored at construction, and it
 * has no children and unquoted names.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class VariableHint : NamedHint
    {
        public VariableHint(string name, string description, HintDataSource hintDataSource)
            : base(name, HintType.Variable, hintDataSource) {
            Description = description;
            HintStyle = HintStyle.HintFromScript;
        }

        /// <summary>
        /// Lets subclasses such as TableVariableHint pass their own hint type.
        /// </summary>
        public VariableHint(string name, string description, HintType type, HintDataSource hintDataSource)
            : base(name, type, hintDataSource) {
            Description = description;
            HintStyle = HintStyle.HintFromScript;
        }

        public override bool HasChilds {
            get { return false; }
        }

        internal override bool IsAllowedQuoteName {
            get { return false; }
        }

        internal override bool CheckOnPartialName(string partialName, bool isQuotedName) {
            return string.IsNullOrEmpty(partialName) || (!partialName.StartsWith("@@", System.StringComparison.Ordinal)
                                                         && CheckOnPartialName(name, partialName, true, isQuotedName));
        }

        /// <summary>
        /// Builds a name with only the Name part, set from DisplayName.
        /// </summary>
        internal override ObjectName GetFullName(out ObjectNamePart[] parts) {
            var objectName = new ObjectName();
            objectName.Name = DisplayName;
            parts = new[] { ObjectNamePart.Name };
            return objectName;
        }

        internal override void LoadSubItems() {
        }
        /// <summary>
        /// Getter-only with an empty default; both constructors replace it with the given
        /// description.
        /// </summary>
        public override string Description { get; } = string.Empty;
    }
}
