namespace SelsaRen.QueryExecutionPlan.DataModel
{
  using System;
  using System.ComponentModel;
  using System.Linq.Expressions;

  /// <summary>
  /// A disposable model object that tells bound views when one of its properties changes.
  /// </summary>
  public abstract class BindingAndDisposable : Disposable, INotifyPropertyChanged
  {
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void RaisePropertyChanged(string propertyName)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
    {
      var member = propertyExpression.Body as MemberExpression;
      this.RaisePropertyChanged(member?.Member.Name);
    }
  }
}
