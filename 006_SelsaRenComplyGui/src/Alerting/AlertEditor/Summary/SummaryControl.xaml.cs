/*
 * Hosts the summary step; the given view model becomes DataContext before InitializeComponent
 * loads the XAML.
 */
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Alerting.Models;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Summary
{
    /// <summary>
    /// Interaction logic for SummaryControl.xaml
    /// </summary>
    public partial class SummaryControl : UserControl
    {
        public SummaryControl(SummaryViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
