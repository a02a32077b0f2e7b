/*
 * Switches between an advanced-filter panel and a no-servers notice depending on whether the main
 * model's auditing server list is empty. The choice is made again on every change to that list.
 * The root filter model's advanced filter is then handed to the embedded advanced filter control.
 * Preview mouse-wheel events on the main scroll viewer scroll it one line per event.
 */
namespace SelsaRen.Comply.Gui.Filter
{
    #region Using Directives

    using System.Windows.Controls;
    using System.Windows.Input;
    using System;

    #endregion

    /// <summary>
    /// Interaction logic for RootMainFilter.xaml
    /// </summary>
    public partial class RootMainFilter : BaseRootFilterControl
    {
        #region Methods

        public RootMainFilter()
        {
            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            // Kept in a local delegate so the same check runs at start-up and on each list change.
            Action setVisibility = () =>
            {
                if (Model.ParentModel.ManageContainerModel.MainModel.AuditingServers.Count == 0)
                {
                    advancedFilterPanel.Visibility = System.Windows.Visibility.Collapsed;
                    noServersInfoPanel.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    advancedFilterPanel.Visibility = System.Windows.Visibility.Visible;
                    noServersInfoPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
            };

            this.Model.ParentModel.ManageContainerModel.MainModel.AuditingServers.ListChanged += (a, b) =>
                {
                    setVisibility();
                };

            // Sets the starting state, because ListChanged only fires on later changes.
            setVisibility();

            this.advancedFilter.ControlInitialize(this.Model.ParentModel.RootMainFilterModel.AdvancedFilter);
        }

        /// <summary>
        /// Allows scrolling by mouse wheel
        /// </summary>
        private void MainScrollViewer_MouseWheelPreview(object sender, MouseWheelEventArgs e)
        {
            // A positive Delta scrolls one line up. Zero or negative scrolls one line down,
            // whatever the size of the wheel step.
            if (e.Delta > 0)
            {
                this.MainScrollViewer.LineUp();
            }
            else
            {
                this.MainScrollViewer.LineDown();
            }

            // Marking the preview event handled stops the bubbling wheel event, so inner controls
            // don't also scroll.
            e.Handled = true;
        }

        #endregion
    }
}
