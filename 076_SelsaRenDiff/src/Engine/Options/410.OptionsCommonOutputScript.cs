/*
 * Holds four boolean switches for the output script, stored as "1"/"0" strings in the base group's
 * table and saved or loaded with the rest of the group through AsXml.
 */
namespace SelsaRen.Diff.Engine.Options
{
    public class OptionsCommonOutputScript : OptionGroup
    {
        private BooleanOption SuppressScriptHeaderOption;
        private BooleanOption SuppressMessagesForEqualOption;
        private BooleanOption SuppressCommentsOption;
        private BooleanOption SuppressPrintStatementsOption;

        /// <summary>
        /// SuppressScriptHeader and SuppressMessagesForEqual start true and the other two false;
        /// SetDefaults restores these values, and a repeated name here would make the table's Add
        /// throw.
        /// </summary>
        public OptionsCommonOutputScript()
        {
            SuppressScriptHeaderOption = CreateBooleanOption("SuppressScriptHeader", true);
            SuppressMessagesForEqualOption = CreateBooleanOption("SuppressMessagesForEqual", true);
            SuppressCommentsOption = CreateBooleanOption("SuppressComments", false);
            SuppressPrintStatementsOption = CreateBooleanOption("SuppressPrintStatements", false);
        }

        /// <summary>
        /// Setting true stores "1" and setting false stores "0".
        /// </summary>
        public bool SuppressScriptHeader
        {
            get { return SuppressScriptHeaderOption.Value; }
            set { SuppressScriptHeaderOption.Value = value; }
        }

        public bool SuppressMessagesForEqual
        {
            get { return SuppressMessagesForEqualOption.Value; }
            set { SuppressMessagesForEqualOption.Value = value; }
        }

        public bool SuppressComments
        {
            get { return SuppressCommentsOption.Value; }
            set { SuppressCommentsOption.Value = value; }
        }

        public bool SuppressPrintStatements
        {
            get { return SuppressPrintStatementsOption.Value; }
            set { SuppressPrintStatementsOption.Value = value; }
        }
    }
}
