/*
 * Pairs an instance identifier with a ServerStatuses value. IsRunning is true only for Running,
 * and neither setter checks its input.
 */
namespace SelsaRen.Comply.Shared.Status
{
    public class ServerStatus : NotifyPropertyChanged<ServerStatus>
    {
        #region Properties

        public InstanceId Server { get; set; }
        public ServerStatuses Status { get; set; }

        #endregion

        #region Constructors

        public ServerStatus()
        {

        }

        #endregion

        #region Methods

        internal bool IsRunning()
        {
            return Status == ServerStatuses.Running;
        }

        #endregion
    }
}
