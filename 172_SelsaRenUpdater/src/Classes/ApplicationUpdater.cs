/*
 * Shared entry point that starts and stops the download, deployment and update controllers
 * together, always in the same order.
 */
using System;
using SelsaRen.Updater.Controllers;
using SelsaRen.Updater.Core.Controllers;

namespace SelsaRen.Updater.Classes
{
    class ApplicationUpdater
    {
        private static readonly Lazy<ApplicationUpdater> s_instance = new Lazy<ApplicationUpdater>(() => new ApplicationUpdater());
        
        public static ApplicationUpdater Instance { get { return s_instance.Value; } }

        /// <summary>
        /// Each controller builds a fresh timer here, and the download controller also subscribes
        /// to configuration changes so its interval can be rebuilt later.
        /// </summary>
        public void Start()
        {
            DownloadController.Instance.Start();
            DeploymentController.Instance.Start();
            UpdateController.Instance.Start();
        }
        
        public void Stop()
        {
            DownloadController.Instance.Stop();
            DeploymentController.Instance.Stop();
            UpdateController.Instance.Stop();
        }
    }
}
