/*
 * Base class that raises INotifyPropertyChanged for subclasses through protected helpers.
 * ForcePropertyChange sends an empty name, which under that interface's convention means all
 * properties changed.
 */
using System.ComponentModel;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes
{
	public class PropertyChangedBase : INotifyPropertyChanged
	{
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		public void ForcePropertyChange()
		{
			OnPropertyChanged(this, string.Empty);
		}

		protected void OnPropertyChanged(object sender, string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void OnPropertyChanged2(object sender, string propertyName)
		{
			// For example, a sender of type Column and "Name" give "Column.Name"; the event's
			// sender is this, not the object passed in.
			propertyName = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", sender.GetType().Name, propertyName);
			OnPropertyChanged(this, propertyName);
		}
		#endregion
	}
}
