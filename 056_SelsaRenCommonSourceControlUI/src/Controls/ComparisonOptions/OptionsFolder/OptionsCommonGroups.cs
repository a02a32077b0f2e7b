// The general, header and output-script option groups that ComparisonOptions holds.
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsCommonGeneral : OptionGroup
    {
        private BooleanOption IncludeErrorOption;

        public OptionsCommonGeneral()
        {
            IncludeErrorOption = CreateBooleanOption("IncludeError", true);
        }

        public bool IncludeError
        {
            get { return IncludeErrorOption.Value; }
            set { IncludeErrorOption.Value = value; }
        }
    }

    public class OptionsHeaderScript : OptionGroup
    {
        private BooleanOption UseAuthorHeaderOption, HeaderDateTimeOption, UseLegalHeaderOption;

        public OptionsHeaderScript()
        {
            CreateBooleanOption("SuppressScriptHeader", true);
            UseAuthorHeaderOption = CreateBooleanOption("UseAuthorHeader", false);
            HeaderDateTimeOption = CreateBooleanOption("HeaderDateTime", false);
            UseLegalHeaderOption = CreateBooleanOption("UseLegalHeader", false);
        }

        public bool UseAuthorHeader
        {
            get { return UseAuthorHeaderOption.Value; }
            set { UseAuthorHeaderOption.Value = value; }
        }

        public bool HeaderDateTime
        {
            get { return HeaderDateTimeOption.Value; }
            set { HeaderDateTimeOption.Value = value; }
        }

        public bool UseLegalHeader
        {
            get { return UseLegalHeaderOption.Value; }
            set { UseLegalHeaderOption.Value = value; }
        }
    }

    public class OptionsCommonOutputScript : OptionGroup
    {
        public OptionsCommonOutputScript()
        {
            CreateBooleanOption("SuppressComments", false);
            CreateBooleanOption("SuppressPrintStatements", false);
        }
    }
}
