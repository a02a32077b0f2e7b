using System;

namespace SelsaRen.Common.Activation
{
    /// <summary>
    /// Manages SelsaRen Diff API 2010 activation for SSMS add-in
    /// </summary>
    public sealed partial class DiffApi2010ActivationManager : ExeActivationManager
    {
        #region Singleton stuff
        /// <summary>
        /// Created only on first access through Instance, so no activation work runs before some
        /// caller asks for it, and it is kept apart from the other API editions.
        /// </summary>
        private static DiffApi2010ActivationManager m_Instance = null;
        private static Object m_SyncRoot = new Object();

        /// <summary>
        /// Gets application activation manager
        /// </summary>
        public static DiffApi2010ActivationManager Instance
        {
            get
            {
                // The lock makes sure two threads asking at once still get one shared instance.
                lock (m_SyncRoot)
                {
                    if (m_Instance == null)
                        m_Instance = new DiffApi2010ActivationManager();
                    return m_Instance;
                }
            }
        }
        #endregion
    }

}
