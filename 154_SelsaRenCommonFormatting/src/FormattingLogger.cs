using SelsaRen.Common.Logging;
using SelsaRen.Common.Logging.Logging;
using System.Reflection;

namespace SelsaRen.Common.Formatting
{
    /// <summary>
    /// Provides the singleton logger of the formatting component
    /// </summary>    
    public class FormattingLogger : AddinLogger
    {
        /// <summary>
        /// Set once in the constructor and returned unchanged by Header.
        /// </summary>
        string m_header;

        /// <summary>
        /// Constructs a new instance of <see cref="FormattingLogger"/>
        /// </summary>
        private FormattingLogger()
            : base()
        {
            // Built from the executing assembly's version. When the version is null, only the
            // "FORMTR:: " prefix remains.
            m_header = "FORMTR:: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        }

        protected override string Header
        {
            get => m_header;
            // Assignments are ignored, so the header built in the constructor is the only value
            // Header ever returns.
            set { }
        }

        /// <summary>
        /// Gets the singleton instance of the formatting logger
        /// </summary>
        public static FormattingLogger Instance => s_instance.Value;

        /// <summary>
        /// Holds a lazy-loaded instance of the <see cref="FormattingLogger"/> singleton
        /// </summary>
        private static readonly System.Lazy<FormattingLogger> s_instance = new System.Lazy<FormattingLogger>(() => new FormattingLogger());
    }
}
