/*
 * Abstract base for the alert editor view models. It adds an abstract IsValid check and a
 * communication model to the validation base, and Check records or clears one error for a property
 * depending on a boolean.
 */
using SelsaRen.Comply.Gui.Alerting.Models.Base;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor
{
    public abstract class AlertEditorBaseViewModel : BaseValidationViewModel
    {
        private BaseCommunicationViewModel m_communicationModel = new BaseCommunicationViewModel();

        public abstract bool IsValid { get; }

        public BaseCommunicationViewModel CommunicationModel
        {
            get { return m_communicationModel; }
            set { m_communicationModel = value; }
        }

        /// <summary>
        /// Returns valid unchanged so callers can chain several checks; the error is added when
        /// false and removed when true.
        /// </summary>
        protected bool Check(bool valid, string propertyName, string error)
        {
            if (valid)
            {
                RemoveError(propertyName, error);
            }
            else
            {
                AddError(propertyName, error);
            }
            return valid;
        }

        #region Constructors

        protected AlertEditorBaseViewModel()
        {
        }

        #endregion
    }
}
