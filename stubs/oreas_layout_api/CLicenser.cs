// Stand-in for the oreas layout library's licenser: it holds no licence keys, so every key is refused.
using System;

namespace oreas_layout_api
{
    public class CLicenser
    {
        /// <summary>
        /// Error code of a refused licence key.
        /// </summary>
        public const int ERROR_LICENSE_REFUSED = 1;

        private uint m_mid;

        /// <summary>
        /// Refuses the key: this stand-in knows no valid licence.
        /// </summary>
        public CLicenser(string key)
        {
            throw new CException(ERROR_LICENSE_REFUSED, "The licence key is refused: " + key);
        }

        /// <summary>
        /// The machine id the licence answer is computed from.
        /// </summary>
        public uint getMID()
        {
            return (uint)Environment.MachineName.GetHashCode();
        }

        public void putMID(uint mid)
        {
            m_mid = mid;
        }
    }
}
