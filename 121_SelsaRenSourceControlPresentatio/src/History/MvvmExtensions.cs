/*
 * Wraps a view model in a new DevExpress MVVMContext owned by the given components container and
 * returns that context's fluent API typed to T; each call creates a separate context.
 */
using DevExpress.Utils.MVVM;
using DevExpress.Utils.MVVM.Services;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SelsaRen.SourceControl.Presentation.History
{
    public static class MvvmExtensions
    {
        public static MVVMContextFluentAPI<T> FluentApi<T>(this T viewModel, IContainer components) where T : class
        {
            MVVMContext mvvmContext = new MVVMContext(components);
            mvvmContext.SetViewModel(typeof(T), viewModel);
            return mvvmContext.OfType<T>();
        }
    }
}
