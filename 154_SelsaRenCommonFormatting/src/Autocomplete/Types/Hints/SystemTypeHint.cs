/*
 * Represents a built-in data type as a DataType hint with an empty description and no children.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class SystemTypeHint : NamedHint
    {
        public SystemTypeHint(string name, HintDataSource dataSource)
            : base(name, HintType.DataType, dataSource) {
        }

        public override string Description {
            get { return string.Empty; }
        }

        public override bool HasChilds {
            get { return false; }
        }

        /// <summary>
        /// Quoted names are allowed here, unlike the variable hints.
        /// </summary>
        internal override bool IsAllowedQuoteName {
            get { return true; }
        }

        internal override void LoadSubItems() {
        }
    }
}
