using System.ComponentModel;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// Base of the view models: tells bound screens that a property (or an action's outcome) changed.
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
