/*
 * Fetches source-control labels once, during construction, capped by a count from the general
 * application options, while a loading indicator is shown. It then exposes them as a bindable
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.Mvvm;

namespace SelsaRen.SourceControl.Presentation.ShowLabels
{
    public class ShowLabelsViewModel : ViewModelBase
    {
        List<LabelDetails> m_model;
        public ShowLabelsViewModel(SourceControlConnectionInfo connectionInfo)
        {
            Model = GetLabels(connectionInfo);
        }

        public List<LabelDetails> Model
        {
            get { return m_model; }
            set
            {
                m_model = value;
                // Only replacing the whole list notifies bound views; adding to or removing from
                // the current list in place raises nothing.
                RaisePropertyChanged(() => Model);
            }
        }

        private static List<LabelDetails> GetLabels(SourceControlConnectionInfo connectionInfo)
        {
            try
            {
                Initializer.Start(GUIStrings.LOADING_LABELS);
                //Get labels from source control API
                var maxLabelCount = NewApplicationOptions.Instance.General.LabelsNumber;
                // The result of InvokeSafe is returned as the list unchanged.
                return SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc =>
                    sc.GetLabels(maxLabelCount));
            }
            finally
            {
                // This runs in finally so the loading indicator closes even when fetching throws.
                Initializer.Stop();
            }
        }
    }
}
