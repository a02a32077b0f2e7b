using GalaSoft.MvvmLight;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils
{
    /// <summary>
    /// Base of the bindable model objects.
    /// </summary>
    public abstract class AbstractModelBase : ObservableObject
    {
        protected virtual void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
