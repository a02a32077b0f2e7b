/*
 * Pager buttons for the alert reports list: each click handler changes PagerIndex on the
 * AlertReportsViewModel found in DataContext, which InitializeFromModel sets.
 */
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Alerting.Tabs.Reports;

namespace SelsaRen.Comply.Gui.Alerting.Controls
{
    /// <summary>
    /// Interaction logic for PagingControl.xaml
    /// </summary>
    public partial class PagingControl : UserControl
    {
        public PagingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is not an AlertReportsViewModel, so the handlers need the model
        /// set first.
        /// </summary>
        private AlertReportsViewModel Model
        {
            get { return DataContext as AlertReportsViewModel; }
        }

        public void InitializeFromModel(AlertReportsViewModel model)
        {
            DataContext = model;
        }

        private void BtnFirstClick(object sender, RoutedEventArgs e)
        {
            // Pages are 1-based: First sets 1 and Last sets PagerTotalPages.
            Model.PagerIndex = 1;
        }

        private void BtnLastClick(object sender, RoutedEventArgs e)
        {
            Model.PagerIndex = Model.PagerTotalPages;
        }

        private void BtnNextClick(object sender, RoutedEventArgs e)
        {
            Model.PagerIndex++;
        }

        private void BtnPreviousClick(object sender, RoutedEventArgs e)
        {
            Model.PagerIndex--;
        }
    }
}
