/*
 * Returns a shared SsisCompare2008ActivationManager through Instance, created on first use; no
 * other members are declared.
 */
using System;

namespace SelsaRen.Common.Activation
{
    public sealed class SsisCompare2008ActivationManager : ExeActivationManager
    {
        private static SsisCompare2008ActivationManager _instance = null;
        private static Object syncRoot = new Object();
        public static SsisCompare2008ActivationManager Instance
        {
            get
            {
                // Without this lock two threads seeing null together could each construct and
                // publish a separate instance.
                lock (syncRoot)
                {
                    if (_instance == null)
                        _instance = new SsisCompare2008ActivationManager();
                }

                return _instance;
            }
        }
    }
}
