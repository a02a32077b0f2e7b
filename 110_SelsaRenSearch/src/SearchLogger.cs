using SelsaRen.Common.Logging.Logging;
using System.Reflection;

namespace SelsaRen.Search
{
    /// <summary>
    /// Provides the singleton logger of the search component
    /// </summary>
    public class SearchLogger : AddinLogger
    {
        string m_header;

        private SearchLogger()
            : base()
        {
            m_header = "SEARCH:: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        }

        protected override string Header
        {
            get => m_header;
            set { }
        }

        public static SearchLogger Instance => s_instance.Value;

        private static readonly System.Lazy<SearchLogger> s_instance = new System.Lazy<SearchLogger>(() => new SearchLogger());
    }
}
