using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.SystemStatus;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// The last status an instance reported.
    /// </summary>
    public abstract class StatusViewModel : NotifyPropertyChanged<StatusViewModel>
    {
        private InstanceStatus m_status;

        protected StatusViewModel(InstanceId instanceId)
        {
            InstanceId = instanceId;
        }

        public InstanceId InstanceId { get; private set; }

        public InstanceStatus Status
        {
            get { return m_status; }
            private set
            {
                m_status = value;
                OnPropertyChanged(p => p.Status);
            }
        }

        public void SetStatus(InstanceStatus status)
        {
            Status = status;
        }
    }

    public class AuditingInstanceStatusViewModel : StatusViewModel
    {
        public AuditingInstanceStatusViewModel(InstanceId instanceId) : base(instanceId)
        {
        }
    }

    public class CentralInstanceStatusViewModel : StatusViewModel
    {
        public CentralInstanceStatusViewModel(InstanceId instanceId) : base(instanceId)
        {
        }
    }
}
