/*
 * Supplies one shared AddinLogger for the Complete add-in, created lazily on first use, whose
 * Header is fixed at construction to a tag plus the product version; assignments to Header are
 * ignored.
 */
using System;
using SelsaRen.Common.Logging.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Complete
{
    public class CompleteLogger : AddinLogger
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the private constructor at most once,
        /// on the first read of Instance.
        /// </summary>
        private static readonly Lazy<CompleteLogger> s_instance = new Lazy<CompleteLogger>(() =>
                                                                                    new CompleteLogger());

        private string m_header;
        
        private CompleteLogger()
        {
            m_header = "CMPLET:: " + ProductInfo.Instance.Version;
        }

        protected override string Header
        {
            get
            {
                return m_header;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns current logger instance
        /// </summary>
        public static CompleteLogger Instance
        {
            get
            {
                return s_instance.Value;
            }
        }
    }
}
