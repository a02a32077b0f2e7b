/*
 * Binds the include/exclude view to its model, and on an add click opens a resizable dialog
 * holding an item-picking control bound to the same model. If the dialog returns Ok, the model's
 * items become its destination items, and an empty result also clears the All flag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Interaction logic for IncludeExcludeFilter.xaml
    /// </summary>
    public partial class IncludeExcludeFilter : BaseIncludeExcludeControl
    {
        public IncludeExcludeFilter()
        {
            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            this.DataContext = Model;
        }

		#region Events

		private void addButton_Click(object sender, RoutedEventArgs e)
		{
			OpenAddDialog();
		}

		#endregion Events

		#region Methods
		private void OpenAddDialog()
		{
			var control = new AddItemControl();
			control.ControlInitialize(Model);

			var result = ContainerFormHelper.ShowInContainerForm(control, f =>
			{
				f.ShowMinAndMaxButtons = false;
				f.ResizeMode = ResizeMode.CanResize;
				f.Buttons = new ContainerButton[] { ContainerButton.Close, ContainerButton.Ok };
				f.Title = Model.FilterName.ToSentenceCase() + "(s)";
				f.MinWidth = 1000;
				f.MinHeight = 600;
				// Ok starts disabled and is enabled by the destination items' change event, so it
				// can only be pressed after the selection is changed.
				f.GetButton(ContainerButton.Ok).IsEnabled = false;
				f.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				Model.DestinationItems.HashSetChanged += (s, le) => { f.GetButton(ContainerButton.Ok).IsEnabled = true; };
			});

			if (result == ContainerButton.Ok)
			{
				// Clearing first means the chosen items replace the current list instead of being
				// appended to it.
				Model.Items.Clear();
				Model.Items.AddRange(Model.DestinationItems);

				//Set the All flag to false if no available items exist
				if (Model.Items.Count == 0)
				{
					Model.IsAll = false;
				}
			}
		}

		#endregion Methods
	}
}
