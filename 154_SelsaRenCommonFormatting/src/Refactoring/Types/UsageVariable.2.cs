using System;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents an instance for usage scripting variable
    /// </summary>
    internal class UsageVariable : Variable
    {
        private bool m_isModified;
        private bool m_isDataSourceVariable;

        internal bool IsModified
        {
            get
            {
                return m_isModified;
            }

            set
            {
                m_isModified = value;
            }
        }

        internal virtual bool IsDataSourceVariable
        {
            get
            {
                return m_isDataSourceVariable;
            }

            set
            {
                m_isDataSourceVariable = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsageVariable"/> class with specified name
        /// </summary>
        /// <param name="name">This is value for new instance of <see cref="UsageVariable"/></param>
        public UsageVariable(string name) : base(name)
        {

        }

        internal static UsageVariable CreateVariable(string name)
        {
            // Names starting with @@ are system functions rather than user variables, so null is
            // returned. A null name throws here.
            if (name.StartsWith("@@", StringComparison.Ordinal))
            {
                return null;
            }

            return new UsageVariable(name);
        }
    }
}
