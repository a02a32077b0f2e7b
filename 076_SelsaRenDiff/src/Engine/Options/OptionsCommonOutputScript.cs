namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Common > Output script options.
    /// </summary>
    public class OptionsCommonOutputScript : OptionGroup
    {
        /// <summary>
        /// Each field is the instance stored in OptionsList, so XML loading updates these
        /// properties.
        /// </summary>
        private BooleanOption SuppressCommentsOption;
        private BooleanOption SuppressMessagesForEqualOption;
        private BooleanOption SuppressPrintStatementsOption;
        private BooleanOption SuppressScriptHeaderOption;

        /// <summary>
        /// Create a standard option group. Initialize all child options
        /// and set the default value.
        /// </summary>
        public OptionsCommonOutputScript()
        {
           // SuppressScriptHeader and SuppressMessagesForEqual default to true, the other two to
           // false. The strings are the ids in the saved XML.
           this.SuppressScriptHeaderOption = CreateBooleanOption("SuppressScriptHeader", true);
           this.SuppressMessagesForEqualOption = CreateBooleanOption("SuppressMessagesForEqual", true);
           this.SuppressCommentsOption = CreateBooleanOption("SuppressComments", false);
           this.SuppressPrintStatementsOption = CreateBooleanOption("SuppressPrintStatements", false);
        }

        /// <summary>
        /// Gets / Sets the SuppressComments option
        /// </summary>
        public bool SuppressComments
        {
            get
            {
                return SuppressCommentsOption.Value;
            }

            set
            {
                SuppressCommentsOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of SuppressMessagesForEqual option
        /// </summary>
        public bool SuppressMessagesForEqual
        {
            get
            {
              // Reads the stored text, where only "1" is true.
              return SuppressMessagesForEqualOption.Value;
            }

            set
            {
              SuppressMessagesForEqualOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the SuppressPrintStatements option
        /// </summary>
        public bool SuppressPrintStatements
        {
            get
            {
                return SuppressPrintStatementsOption.Value;
            }

            set
            {
              SuppressPrintStatementsOption.Value = value;
            }
        }

        /// <summary>
        /// Gets / Sets the SuppressScriptHeader option
        /// </summary>
        public bool SuppressScriptHeader
        {
            get
            {
              return this.SuppressScriptHeaderOption.Value;
            }

            set
            {
              SuppressScriptHeaderOption.Value = value;
            }
        }
    }
}
