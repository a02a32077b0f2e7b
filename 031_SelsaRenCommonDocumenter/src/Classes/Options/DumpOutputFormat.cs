using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// The output format of a documentation run.
    /// </summary>
    public class DumpOutputFormat : PropertyChangedBase
    {
        private OutputFormatEnum m_options = OutputFormatEnum.Html;

        public OutputFormatEnum Options
        {
            get { return m_options; }
            set
            {
                m_options = value;
                OnPropertyChanged(this, "Options");
            }
        }

        public bool UseDoc => Options == OutputFormatEnum.Doc;

        public bool UseDocx => Options == OutputFormatEnum.Docx;

        public bool UsePdf => Options == OutputFormatEnum.Pdf;

        /// <summary>
        /// The format's name, as the telemetry reports it.
        /// </summary>
        public string GetOutputFormat()
        {
            return Options.ToString();
        }
    }
}
