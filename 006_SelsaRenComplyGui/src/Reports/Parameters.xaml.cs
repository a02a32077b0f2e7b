using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelsaRen.Comply.Reports.Common;

namespace SelsaRen.Comply.Gui.Reports
{
	/// <summary>
	/// Interaction logic for Parameters.xaml
	/// </summary>
	public partial class Parameters
	{
		/// <summary>
		///  Raised when enter key is pressed
		/// </summary>
		public event EventHandler EnterKeyPressed;

		/// <summary>
		/// Gets the report parameters
		/// </summary>
		private ReportsModel Model
		{
			get
			{
				// A null DataContext returns null; any other non-ReportsModel type throws
				// InvalidCastException.
				return (ReportsModel)DataContext;
			}
		}

		/// <summary>
		/// Initializes a new instance of the Parameters class
		/// </summary>
		public Parameters()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each parameter template wires this handler, so Enter in any text, list or date input
		/// notifies the screen.
		/// </summary>
		private void Parameters_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.Return)
			{
				// The event is null while nothing is subscribed, so invoking it unchecked would
				// throw.
				if (EnterKeyPressed != null)
					EnterKeyPressed.Invoke(this, new EventArgs());
			}
		}
	}
}
