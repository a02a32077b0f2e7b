/*
 * Hands out a lazily built shared instance of an ExeActivationManager subclass that declares
 * nothing beyond Instance.
 */
using System;

namespace SelsaRen.Common.Activation
{
    public sealed class Script2008ActivationManager : ExeActivationManager
    {
        private static Script2008ActivationManager _instance = null;
        private static Object syncRoot = new Object();
        public static Script2008ActivationManager Instance
        {
            get
            {
                // Checking null inside the lock stops racing first callers from building two
                // instances.
                lock (syncRoot)
                {
                    if (_instance == null)
                        _instance = new Script2008ActivationManager();
                }

                return _instance;
            }
        }
    }
}
