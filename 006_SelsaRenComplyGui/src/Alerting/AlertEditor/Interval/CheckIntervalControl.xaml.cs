/*
 * Hosts the check-interval editor view, binding it to the CheckIntervalViewModel passed into the
 * constructor as its DataContext.
 */
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Interval
{
	/// <summary>
	/// Interaction logic for CheckIntervalControl.xaml
	/// </summary>
	public partial class CheckIntervalControl: UserControl
	{
		public CheckIntervalControl(CheckIntervalViewModel model)
		{
			InitializeComponent();

			DataContext = model;
		}
	}
}
