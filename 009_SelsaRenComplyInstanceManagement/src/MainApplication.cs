/*
 * Entry point derived from MarshalByRefObject that creates and starts an InstanceManager; Stop
 * forwards to that manager, so Start must run first.
 */
using System;

namespace SelsaRen.Comply.InstanceManagement
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class MainApplication : MarshalByRefObject
    {
        private InstanceManager m_instanceManager;

        public void Start()
        {
            m_instanceManager = new InstanceManager();
            m_instanceManager.Start();
        }

        public void Stop()
        {
            m_instanceManager.Stop();
        }
    }
}
