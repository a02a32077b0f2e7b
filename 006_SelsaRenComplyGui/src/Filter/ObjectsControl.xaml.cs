/*
 * Lets the user add objects to a filter through a modal dialog. ControlInitialize binds the list
 * to the model's ObjectNames, and the add button opens an AddObjectControl that shares the same
 * model. When the dialog closes with OK, ObjectNames is rebuilt from DestinationObjectNames.
 */
using System.Windows;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// User control for adding a custom object to the filter
    /// </summary>
    public partial class ObjectsControl : BaseDatabaseFilterControl
    {
        #region Constructors

        /// <summary>
        /// ObjectsControl constructor
        /// </summary>
        public ObjectsControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Assign the data context for the control and bind
        /// the list to the object names of the filter
        /// </summary>
        protected override void ControlInitialize()
        {
            DataContext = Model;
            objectsList.ItemsSource = Model.ObjectNames;
        }

        #endregion

        #region Control events

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            OpenAddObjectsDialog();
        }

        private void OpenAddObjectsDialog()
        {
            var control = new AddObjectControl();
            // The dialog gets this control's Model, so its edits to DestinationObjectNames can be
            // read back here.
            control.ControlInitialize(Model);

            var result = ContainerFormHelper.ShowInContainerForm(control, f => 
            {
                f.ShowMinAndMaxButtons = false;
                f.ResizeMode = ResizeMode.CanResize;
                f.Buttons = new[] { ContainerButton.Close, ContainerButton.Ok };
                f.Title = "Add object";
                f.MinWidth = 1000;
                f.MinHeight = 600;

                // OK stays disabled until DestinationObjectNames raises HashSetChanged.
                f.GetButton(ContainerButton.Ok).IsEnabled = false;
                Model.DestinationObjectNames.HashSetChanged += (s, le) =>
                {
                    f.GetButton(ContainerButton.Ok).IsEnabled = true;
                };
            });

            // Any other result leaves ObjectNames unchanged.
            if(result == ContainerButton.Ok)
            {
                // Clearing first makes the list equal the destination set rather than append to
                // it, e.g. {A,B} with destination {B,C} becomes {B,C}.
                Model.ObjectNames.Clear();
                Model.ObjectNames.AddRange(Model.DestinationObjectNames);
            }
        }
        #endregion
    }
}
