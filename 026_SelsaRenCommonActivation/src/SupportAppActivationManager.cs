/*
 * Gives access to a shared SupportAppActivationManager, built when Instance is first read; no
 * other members are declared.
 */
using System;

namespace SelsaRen.Common.Activation
{
    public sealed class SupportAppActivationManager : ExeActivationManager
    {
        private static SupportAppActivationManager _instance = null;
        private static Object syncRoot = new Object();
        public static SupportAppActivationManager Instance
        {
            get
            {
                // The static syncRoot serialises first access, so _instance is assigned only once.
                lock (syncRoot)
                {
                    if (_instance == null)
                        _instance = new SupportAppActivationManager();
                }

                return _instance;
            }
        }
    }
}
