using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Console
{
    /// <summary>
    ///  Command line boolean switch with three states.
    /// </summary>
    public class CliBooleanSwitch2 : CliBooleanSwitch
    {
        /// <summary>
        /// Default value.
        /// </summary>
        private const string DEFAULT = "DEFAULT";
        /// <summary>
        /// None value.
        /// </summary>
        private const string NONE = "NONE";

        /// <summary>
        /// Current value.
        /// </summary>
        private bool m_currentValue;

        /// <summary>
        /// Initializes a new instance of the CliBooleanSwitch2 class.
        /// </summary>
        /// <param name="shortName">Short version.</param>
        /// <param name="fullName">Full version.</param>
        /// <param name="description">Description.</param>
        public CliBooleanSwitch2(string shortName, string fullName, string description)
            : base(shortName, fullName, description)
        {
        }

        /// <summary>
        /// Returns true.
        /// </summary>
        public override bool AllowEmptyValues => true;

        /// <summary>
        /// Returns true.
        /// </summary>
        public override bool HasArguments => true;

        /// <summary>
        /// Returns true if default value is applied.
        /// </summary>
        public bool IsDefaultApplied { get; private set; }

        /// <summary>
        /// Gets a value indicating whether none value applied.
        /// </summary>
        public bool IsNoneApplied { get; private set; }

        /// <summary>
        /// Value for none.
        /// </summary>
        public bool NoneValue { get; set; }

        /// <summary>
        /// Switch value.
        /// </summary>
        public override object Value => m_currentValue;

        /// <summary>
        /// Gets or sets the Default value of Switch2.
        /// </summary>
        public bool DefaultValue { get; set; } = true;

        /// <summary>
        /// Gets or sets the help text for Default value of Switch2.
        /// </summary>
        public string DefaultValueDescription { get; set; } = CliStrings.DefaultValueHelp;

        /// <summary>
        /// Gets or sets the help text for None value of Switch2.
        /// </summary>
        public string NoneValueDescription { get; set; } = CliStrings.NoneValueHelp;

        /// <summary>
        /// Returns help for arguments.
        /// </summary>
        protected override string[] GetHelpForArguments()
        {
            // Help lists both keywords with their texts. For example, "DEFAULT - " is followed by
            // DefaultValueDescription.
            return new [] {
                $"{DEFAULT} - {DefaultValueDescription}", 
                $"{NONE} - {NoneValueDescription}"};
        }

        /// <summary>
        /// Sets boolean switch value.
        /// </summary>
        /// <param name="text">Text value.</param>
        protected override void OnSetValue(string text)
        {
            // Keywords match case-insensitively, so "default", "Default" and "DEFAULT" all select
            // DefaultValue, which is true unless changed.
            if (string.Compare(DEFAULT, text, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // This flag is only ever set here, never cleared, so it stays true if a later
                // value is parsed.
                IsDefaultApplied = true;
                m_currentValue = DefaultValue;
                return;
            }

            if (string.Compare(NONE, text, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // NoneValue is false unless a caller sets it.
                IsNoneApplied = true;
                m_currentValue = NoneValue;
                return;
            }

            // Keywords are checked first, so only other text reaches the base parser.
            base.OnSetValue(text);
            // The base value must be a boolean or this cast throws InvalidCastException. Value
            // reads false until some value has been set.
            m_currentValue = (bool) base.Value;
        }
    }
}
