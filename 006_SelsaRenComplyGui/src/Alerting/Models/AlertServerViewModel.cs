/*
 * Wraps one server instance id and its configuration for display, exposing a name and a
 * description and raising a change notification when its selection flag changes.
 */
using SelsaRen.Comply.Gui.Resources;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public class AlertServerViewModel : NotifyPropertyChanged<AlertServerViewModel>
    {
        #region Fields

        private bool m_isSelected;
        #endregion

        public AlertServerViewModel(InstanceId instanceId, Configuration configuration)
        {
            InstanceId = instanceId;
            Configuration = configuration;
        }

        #region Properties
        public Configuration Configuration { get; set; }

        /// <summary>
        /// The central check comes first, so a central instance gets the fixed resource text even
        /// if it is clustered. A cluster gets its access name plus " (Cluster)", so "SRV1" becomes
        /// "SRV1 (Cluster)". Any other instance gets the access name alone.
        /// </summary>
        public string Description
        {
            get
            {
                if (InstanceId.IsCentral)
                    return AlertingGuiStrings.ServerDescription_Instance_hosting_central_repository_database;

                if (InstanceId.Name.IsCluster)
                    return string.Format("{0} (Cluster)", Name);

                return Name;
            }
        }

        public InstanceId InstanceId { get; set; }

        /// <summary>
        /// Only IsSelected raises PropertyChanged. Configuration and InstanceId can be reassigned
        /// without notifying bindings, and Name and Description are recomputed on each read.
        /// </summary>
        public bool IsSelected
        {
            get { return m_isSelected; }
            set { m_isSelected = value; OnPropertyChanged(p => p.IsSelected); }
        }

        public string Name
        {
            get { return InstanceId.Name.AccessName; }
        }
        #endregion
    }
}
