/*
 * Represents a built-in function hint whose description text is kept as the ObjectScript and
 * flagged as HTML, while Description stays empty.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class SystemFunctionHint : NamedHint
    {
        public SystemFunctionHint(string name, string description, bool hasParameters,
            HintType hintType, HintDataSource dataSource)
            : base(name, hintType, dataSource) {
            // This constructor assignment replaces the string.Empty initializer of the getter-only
            // ObjectScript.
            ObjectScript = description;
            HasParameters = hasParameters;
        }

        /// <summary>
        /// Only this overload sets IsAllowedQuoteName; the other leaves it false.
        /// </summary>
        public SystemFunctionHint(string name, string description, bool hasParameters, HintType hintType,
            HintDataSource dataSource, bool isAllowedQuoteName)
            : this(name, description, hasParameters, hintType, dataSource) {
            IsAllowedQuoteName = isAllowedQuoteName;
        }

        public override string Description {
            get { return string.Empty; }
        }

        public override bool HasChilds {
            get { return false; }
        }

        internal bool HasParameters { get; }

        internal override bool IsAllowedQuoteName { get; }


        public override bool ObjectScriptInHtml {
            get { return true; }
        }

        /// <summary>
        /// Starts as an empty list and is only set from outside; nothing here reads it.
        /// </summary>
        public List<string[]> Structure { get; set; } = new List<string[]>();

        internal override void LoadSubItems() {
        }

        public override string ObjectScript { get; } = string.Empty;
    }
}
