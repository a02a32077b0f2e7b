/*
 * Shows at most one of two filter sub-controls and keeps that choice in step with the model's
 * filter flags. ControlInitialize sets the model as data context and subscribes to changes of
 * three flags. It then passes each sub-control its part of the model and applies the visibility
 * once.
 */
namespace SelsaRen.Comply.Gui.Filter
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Interaction logic for ItemMainFilter.xaml
    /// </summary>
    public partial class ItemMainFilter : BaseItemMainFilter
    {
        #region Methods

        public ItemMainFilter()
        {
            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            this.DataContext = Model;

            // A change to any of the three flags reruns SetVisibleControls.
            this.Model
                .Property(p => p.UseSimpleFilter)
                .Property(p => p.UseAdvancedFilter)
                .Property(p => p.UseRootFilter)
                .WhenChangedExecute((a, b) =>
                {
                    SetVisibleControls();
                },
                false);

            this.simpleFilterControl.ControlInitialize(this.Model.SimpleFilter);
            this.advancedFilterControl.ControlInitialize(this.Model.AdvancedFilter);

            // Applied here so the controls match the flags already set when the control starts,
            // not only after a later change.
            SetVisibleControls();
        }

        private void SetVisibleControls()
        {
            // Advanced takes priority: if UseAdvancedFilter and UseSimpleFilter are both true,
            // only the advanced control is visible.
            if (this.Model.UseAdvancedFilter == true)
            {
                this.advancedFilterControl.Visibility = System.Windows.Visibility.Visible;
                this.simpleFilterControl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (Model.UseSimpleFilter == true)
            {
                this.advancedFilterControl.Visibility = System.Windows.Visibility.Collapsed;
                this.simpleFilterControl.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // With neither flag true, both controls are collapsed.
                this.advancedFilterControl.Visibility = System.Windows.Visibility.Collapsed;
                this.simpleFilterControl.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #endregion
    }
}
