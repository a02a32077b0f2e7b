/*
 * Shows the alert's description for the summary step, which is always valid.
 */
using System.ComponentModel;
using SelsaRen.Comply.Gui.Alerting.Models;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Summary
{
    public class SummaryViewModel : AlertEditorBaseViewModel
    {
        public SummaryViewModel(AlertViewModel model)
        {
            Model = model;
            Model.PropertyChanged += ModelOnPropertyChanged;
        }

        #region -------------------------Public Properties------------------

        public string Description
        {
            get { return Model.Description; }
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public AlertViewModel Model { get; set; }
        #endregion ----------------------End Public Properties------------------

        #region -------------------------Private methods--------------------

        /// <summary>
        /// Any model property change, whatever its name, re-raises Description, so the summary
        /// follows edits made in other steps.
        /// </summary>
        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            this.OnPropertyChanged(() => Description);
        }
        #endregion ----------------------End Private methods--------------
    }
}
