// Stand-in for DevExpress.Mvvm.POCO's ViewModelSource: creates the view model the expression constructs (no generated proxy).
using System;
using System.Linq.Expressions;

namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class
        {
            return constructorExpression.Compile()();
        }
    }
}
