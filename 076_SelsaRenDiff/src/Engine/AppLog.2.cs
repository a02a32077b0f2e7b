namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// Class for holding all application trace
    /// </summary>
    public static class AppLog
    {
        #region Fields

        /// <summary>
        /// Logging can only be switched on or off from outside; nothing in the code reads it back.
        /// </summary>
        private static bool logging;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// Is trace enabled
        /// </summary>
        public static bool Logging
        {
            set
            {
                logging = value;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Write information message to trace file
        /// </summary>
        /// <param name="msg">information message</param>
        public static void Info(string msg)
        {
            // Messages are dropped without a trace unless Logging was set to true first. The
            // default is false.
            if (logging)
            {
                SelsaRen.Common.Logging.Logger.Info(msg);
            }
        }

        /// <summary>
        /// Write warning message to trace file
        /// </summary>
        /// <param name="msg">warning message</param>
        public static void Warning(string msg)
        {
            // The same switch controls warnings, so turning Logging off also drops warnings.
            if (logging)
            {
                SelsaRen.Common.Logging.Logger.Warning(msg);
            }
        }

        #endregion //Methods
    }
}
