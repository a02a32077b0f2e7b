/*
 * Watches free space on the drive that holds the instance folder and tells the disk-filling actors
 * whether they may run. On each timer tick, m_timer_Elapsed calls CheckMinimumFreeSpace. That
 * method resolves the drive root and compares the drive's free bytes with the configured minimum.
 * It then sends an EnableDisableDiskFillingActorsMessage: false when space is at or below the
 * minimum, true otherwise. m_isStopping is the shared flag that suppresses these checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Processor.Actors
{
    internal sealed class StatisticsActor : ManagedActor
    {
        #region Fields

        /// <summary>
        /// System.Timers.Timer whose Elapsed signature matches m_timer_Elapsed; that handler is the
        /// only caller of CheckMinimumFreeSpace.
        /// </summary>
        private Timer m_timer;
        /// <summary>
        /// While true, CheckMinimumFreeSpace sends nothing, so a tick that arrives during shutdown
        /// does not toggle the disk-filling actors.
        /// </summary>
        private bool m_isStopping;

        #endregion

        #region Constructor

        internal StatisticsActor(ComplyProcessor processor, Configuration config) 
            : base(processor, ActorType.StatisticsActor, ActorCategory.System, config)
        {
        }
       
        #endregion

        #region Overrides

        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
		{
		}

		protected override void ExceptionMessageReceived(ExceptionMessage message)
		{
		}

		protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
		{
		}

		#endregion
   
        #region Properties

        /// <summary>
        /// Drive root of the instance folder, for example a folder on drive C gives "C:\", which
        /// is matched against a DriveInfo.Name ignoring case.
        /// </summary>
        public string ComplyProcessorDirectoryPathRoot
        {
            get
            {
                return Path.GetPathRoot(Parent.ComplyInstanceData.GetFolder());
            }
        }

        #endregion

        #region Base Class Overrides

        #region ActorMessageReceived
        #region StartActorMessage
        protected override void StartActorMessageReceived(StartActorMessage message)
        {
        }
        #endregion
        #region StopActorMessage
        protected override void StopActorMessageReceived(StopActorMessage message)
        {
        }
        #endregion
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set, so this check runs outside the actor's own message handling.
        /// </summary>
        private void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CheckMinimumFreeSpace();
        }

        /// <summary>
        /// A message is sent on every tick, not only when the result changes, so receivers get a
        /// repeated enable or disable for the same state.
        /// </summary>
        private void CheckMinimumFreeSpace()
        {
            try
            {
                if (!m_isStopping)
                {
                    if (!IsMinimumFreeSpaceAvailable(ComplyProcessorDirectoryPathRoot))
                    {
                        SendMessage(new EnableDisableDiskFillingActorsMessage(false));
                    }
                    else
                    {
                        SendMessage(new EnableDisableDiskFillingActorsMessage(true));
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error checking minimum free space in timer event method.");
                // The exception is logged here and then rethrown, so the failure is recorded
                // whatever the timer does with the exception.
                throw;
            }
        }

        /// <summary>
        /// Returns false only when a matching drive has available free space at or below the
        /// threshold. With MinimumFreeSpaceMB = 500 the limit is 524,288,000 bytes, and exactly
        /// that many free bytes already counts as too little.
        /// </summary>
        private bool IsMinimumFreeSpaceAvailable(string pathRoot)
        {
            try
            {
                // If no drive name equals the root, for example a UNC path, FirstOrDefault returns
                // null and free space cannot be read, so the check passes.
                var drive = DriveInfo.GetDrives().FirstOrDefault(di => string.Equals(di.Name, pathRoot, StringComparison.OrdinalIgnoreCase));
                if (drive == null)
                {
                    return true;
                }
                // AvailableFreeSpace is in bytes and reflects the current user's disk quota, which
                // is why the megabyte setting is multiplied out to bytes.
                if(drive.AvailableFreeSpace <= GlobalSettings.Default.MinimumFreeSpaceMB * 1024 * 1024)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error checking minimum free space.");
                throw;
            }
            // Reached when a matching drive has more free bytes than the threshold.
            return true;
        }

        #endregion

    }
}
