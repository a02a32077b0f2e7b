/*
 * Alerting base view model that owns a communication view model, created with the instance and
 * replaceable through its setter.
 */
namespace SelsaRen.Comply.Gui.Alerting.Models.Base
{
    public class BaseAlertingModel : BaseBindingViewModel
    {
        private BaseCommunicationViewModel m_communicationModel = new BaseCommunicationViewModel();

        public BaseCommunicationViewModel CommunicationModel
        {
            get { return m_communicationModel; }
            set { m_communicationModel = value; }
        }
    }
}
