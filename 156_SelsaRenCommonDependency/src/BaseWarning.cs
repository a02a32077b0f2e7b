using System.Globalization;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Base for warnings; the message is fixed when the warning is built and returned by ToString.
    /// </summary>
    public abstract class BaseWarning
    {
        private readonly string warningMessage;

        /// <summary>
		/// Represents metadata define warning about get structure on database.
        /// </summary>
        protected BaseWarning(string message)
        {
            warningMessage = message;
        }

        /// <summary>
		/// Represents metadata define warning about get structure on database.
        /// </summary>
		protected BaseWarning(string format, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args))
        { }

        #region Implemented methods
        public override string ToString()
        {
            return warningMessage;
        }
        #endregion
    }
}
