/*
 * Lazily creates one shared Common.UI message formatter, keyed to the add-in's product name, and
 * hands that same object to every later caller.
 */
using SelsaRen.Common.UI;

namespace SelsaRen.Search
{
	/// <summary>
	/// Message code string formatter
	/// </summary>
	public class AddinMessage
    {
        #region Class Data Members

        private static readonly object s_lockObj = new object();
        private static SelsaRen.Common.UI.AddinMessage s_message = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the AddinMessage instance 
        /// </summary>
        public static SelsaRen.Common.UI.AddinMessage Instance
        {
            get
            {
                // Locking around both the check and the creation keeps racing first callers from
                // building two instances.
                lock (s_lockObj)
                {
                    if (null == s_message)
                    {
                        s_message = new SelsaRen.Common.UI.AddinMessage(AddinInfo.Instance.ProductName);
                    }

                    return s_message;
                }
            }
        }

        #endregion
    }
}
