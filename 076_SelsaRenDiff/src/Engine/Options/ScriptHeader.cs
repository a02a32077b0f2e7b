namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Script header options.
    /// </summary>
    public class ScriptHeader : OptionGroup
    {
        /// <summary>
        /// These two are plain string options, so their Value is the stored text.
        /// </summary>
        private Option AuthorHeaderOption;
        private Option LegalHeaderOption;
        private BooleanOption UseAuthorHeaderOption;
        private BooleanOption UseDateTimeHeaderOption;
        private BooleanOption UseHeaderOption;
        private BooleanOption UseLegalHeaderOption;

        /// <summary>
        /// Create a standard option group. Initialize all child options
        /// and set the default value.
        /// </summary>
        public ScriptHeader()
        {
            // All switches default to off and both texts to empty. The strings are the ids in the
            // saved XML.
            this.UseHeaderOption = CreateBooleanOption("UseHeader", false);
            this.UseAuthorHeaderOption = CreateBooleanOption("UseAuthorHeader", false);
            this.AuthorHeaderOption = CreateStringOption("AuthorHeader", string.Empty);
            this.UseLegalHeaderOption = CreateBooleanOption("UseLegalHeader", false);
            this.LegalHeaderOption = CreateStringOption("LegalHeader", string.Empty);
            this.UseDateTimeHeaderOption = CreateBooleanOption("UseDateTimeHeader", false);
        }

        /// <summary>
        /// Gets / Sets the author header text
        /// </summary>
        public string AuthorHeader
        {
            get
            {
                // Returns the stored text exactly as set or loaded from XML.
                return AuthorHeaderOption.Value;
            }
            set
            {
                AuthorHeaderOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the legal header text
        /// </summary>
        public string LegalHeader
        {
            get
            {
                return LegalHeaderOption.Value;
            }
            set
            {
                // The text is XML-encoded when the group is saved, so markup characters
                // round-trip.
                LegalHeaderOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the variable that signals whether the header
        /// with the Author label will be included into script
        /// </summary>
        public bool UseAuthorHeader
        {
            get
            {
                return UseAuthorHeaderOption.Value;
            }

            set
            {
                UseAuthorHeaderOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the variable that signals whether the header
        /// with current date/time will be included into script
        /// </summary>
        public bool UseDateTimeHeader
        {
            get
            {
                return this.UseDateTimeHeaderOption.Value;
            }

            set
            {
                UseDateTimeHeaderOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the variable that signals whether the header
        /// will be included into script
        /// </summary>
        public bool UseHeader
        {
            get
            {
                return UseHeaderOption.Value;
            }
            set
            {
                UseHeaderOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the variable that signals whether the header
        /// with the legal label will be included into script
        /// </summary>
        public bool UseLegalHeader
        {
            get
            {
                return UseLegalHeaderOption.Value;
            }

            set
            {
                UseLegalHeaderOption.Value = value;
            }
        }
    }
}
