using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Gui.Alerting.Models.Base
{
    /// <summary>
    /// Base of the alerting view models: raises PropertyChanged for a property given by name or
    /// by an expression naming it.
    /// </summary>
    public class BaseBindingViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
