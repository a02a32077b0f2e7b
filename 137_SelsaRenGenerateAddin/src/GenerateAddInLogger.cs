/*
 * Supplies the add-in's single logger instance, which is created lazily on first use of Instance
 * and tagged with a fixed header set in the private constructor.
 */
using System;
using SelsaRen.Common.Logging.Logging;

namespace SelsaRen.Generate.Addin
{
    internal class GenerateAddInLogger : AddinLogger
    {
        protected override string Header { get; set; }

        #region Singleton
        private static readonly Lazy<GenerateAddInLogger> s_logger =
            new Lazy<GenerateAddInLogger>(() => new GenerateAddInLogger());

        public static GenerateAddInLogger Instance
        {
            get
            {
                return s_logger.Value;
            }
        }

        private GenerateAddInLogger()
        {
            Header = "GENER";
        }
        #endregion
    }
}
