/*
 * Keeps one shared ScriptActivationManager, created on the first read of Instance; the class
 * declares no other members.
 */
using System;

namespace SelsaRen.Common.Activation
{
    public sealed class ScriptActivationManager : ExeActivationManager
    {
        private static ScriptActivationManager _instance = null;
        private static Object syncRoot = new Object();
        public static ScriptActivationManager Instance
        {
          get 
          {
            // Locking on every read keeps the null check and assignment atomic.
            lock(syncRoot)
            {
              if (_instance == null)
                  _instance = new ScriptActivationManager();
            }

            return _instance;
          }
        }
    }
}
