/*
 * Keeps the script header settings: four boolean switches and two free-text options, all held in
 * the base group's table and saved or loaded through its XML form.
 */
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Engine.Options
{
    public class ScriptHeader : OptionGroup
    {
        private BooleanOption UseHeaderOption;
        private BooleanOption UseAuthorHeaderOption;
        private Option AuthorHeaderOption;
        private BooleanOption UseLegalHeaderOption;
        private Option LegalHeaderOption;
        private BooleanOption UseDateTimeHeaderOption;

        /// <summary>
        /// AuthorHeader takes its default from the localized strings resource, while LegalHeader's
        /// default is a fixed placeholder text; Reset and SetDefaults restore these texts.
        /// </summary>
        public ScriptHeader()
        {
            UseHeaderOption = CreateBooleanOption("UseHeader", true);
            UseAuthorHeaderOption = CreateBooleanOption("UseAuthorHeader", true);
            AuthorHeaderOption = CreateStringOption("AuthorHeader", strings.InsertAuthorName);
            UseLegalHeaderOption = CreateBooleanOption("UseLegalHeader", true);
            LegalHeaderOption = CreateStringOption("LegalHeader", "[Insert legal tag]");
            UseDateTimeHeaderOption = CreateBooleanOption("UseDateTimeHeader", true);
        }

        public bool UseHeader
        {
            get { return UseHeaderOption.Value; }
            set { UseHeaderOption.Value = value; }
        }

        public bool UseAuthorHeader
        {
            get { return UseAuthorHeaderOption.Value; }
            set { UseAuthorHeaderOption.Value = value; }
        }

        /// <summary>
        /// The text is stored exactly as given, with no trimming or checks, and is passed through
        /// XmlHelper.XmlEncode only when the option is written as XML.
        /// </summary>
        public string AuthorHeader
        {
            get { return AuthorHeaderOption.Value; }
            set { AuthorHeaderOption.Value = value; }
        }

        public bool UseLegalHeader
        {
            get { return UseLegalHeaderOption.Value; }
            set { UseLegalHeaderOption.Value = value; }
        }

        public string LegalHeader
        {
            get { return LegalHeaderOption.Value; }
            set { LegalHeaderOption.Value = value; }
        }

        public bool UseDateTimeHeader
        {
            get { return UseDateTimeHeaderOption.Value; }
            set { UseDateTimeHeaderOption.Value = value; }
        }
    }
}
