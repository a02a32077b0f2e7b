// Stand-in for DevExpress.Utils.MVVM's MVVMContext and fluent API: view-model bindings over WinForms data binding and the view's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils.MVVM
{
    public class MVVMContext : Component
    {
        private readonly Dictionary<Type, object> m_viewModels = new Dictionary<Type, object>();

        public MVVMContext(IContainer container)
        {
            container?.Add(this);
        }

        public void SetViewModel(Type viewModelType, object viewModel)
        {
            m_viewModels[viewModelType] = viewModel;
        }

        public MVVMContextFluentAPI<TViewModel> OfType<TViewModel>() where TViewModel : class
        {
            m_viewModels.TryGetValue(typeof(TViewModel), out object viewModel);
            return new MVVMContextFluentAPI<TViewModel>((TViewModel)viewModel);
        }
    }

    public class MVVMContextFluentAPI<TViewModel> where TViewModel : class
    {
        public MVVMContextFluentAPI(TViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public TViewModel ViewModel { get; }

        /// <summary>
        /// Binds the target's property to the view model's property path both ways (WinForms data
        /// binding where the target is a control; the control reads the value again when the view
        /// model raises PropertyChanged for the path's first member).
        /// </summary>
        public void SetBinding<TTarget, TValue>(TTarget target, Expression<Func<TTarget, TValue>> targetProperty,
            Expression<Func<TViewModel, TValue>> viewModelProperty) where TTarget : class
        {
            string propertyName = ((MemberExpression)StripConvert(targetProperty.Body)).Member.Name;
            string path = MemberPath.Of(viewModelProperty.Body);
            if (target is Control control)
            {
                ReadOnChange(control.DataBindings.Add(propertyName, ViewModel, path, true, DataSourceUpdateMode.OnPropertyChanged), path);
                return;
            }
            typeof(TTarget).GetProperty(propertyName).SetValue(target, viewModelProperty.Compile()(ViewModel));
        }

        /// <summary>
        /// SetBinding with the value converted on its way to the target and back (without converters, cast).
        /// </summary>
        public void SetBinding<TTarget, TTargetValue, TValue>(TTarget target, Expression<Func<TTarget, TTargetValue>> targetProperty,
            Expression<Func<TViewModel, TValue>> viewModelProperty, Func<TValue, TTargetValue> convert = null, Func<TTargetValue, TValue> convertBack = null)
            where TTarget : class
        {
            convert = convert ?? (v => (TTargetValue)(object)v);
            convertBack = convertBack ?? (v => (TValue)(object)v);
            string propertyName = ((MemberExpression)StripConvert(targetProperty.Body)).Member.Name;
            string path = MemberPath.Of(viewModelProperty.Body);
            if (target is Control control)
            {
                var binding = new Binding(propertyName, ViewModel, path, true, DataSourceUpdateMode.OnPropertyChanged);
                binding.Format += (s, e) => e.Value = convert((TValue)e.Value);
                binding.Parse += (s, e) => e.Value = convertBack((TTargetValue)e.Value);
                control.DataBindings.Add(binding);
                ReadOnChange(binding, path);
                return;
            }
            typeof(TTarget).GetProperty(propertyName).SetValue(target, convert(viewModelProperty.Compile()(ViewModel)));
        }

        public EventBinding<TSource, TEventArgs> WithEvent<TSource, TEventArgs>(TSource source, string eventName)
            where TSource : class where TEventArgs : EventArgs
        {
            return new EventBinding<TSource, TEventArgs>(ViewModel, source, eventName);
        }

        /// <summary>
        /// Mono's WinForms binding reads the view model only when the control is bound, so a change
        /// the view model raises for the bound member (or for all, with no name) is read again here.
        /// </summary>
        private void ReadOnChange(Binding binding, string path)
        {
            string member = path.Split('.')[0];
            if (ViewModel is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == member)
                        binding.ReadValue();
                };
            }
        }

        private static Expression StripConvert(Expression expression)
        {
            return expression is UnaryExpression unary && unary.NodeType == ExpressionType.Convert ? unary.Operand : expression;
        }

        public class EventBinding<TSource, TEventArgs> where TSource : class where TEventArgs : EventArgs
        {
            private readonly TViewModel m_viewModel;
            private readonly TSource m_source;
            private readonly string m_eventName;

            internal EventBinding(TViewModel viewModel, TSource source, string eventName)
            {
                m_viewModel = viewModel;
                m_source = source;
                m_eventName = eventName;
            }

            /// <summary>
            /// On each raise of the event the converted arguments are written to the view model's
            /// property; when that property changes on the view model the target is updated.
            /// </summary>
            public void SetBinding<TValue>(Expression<Func<TViewModel, TValue>> viewModelProperty,
                Func<TEventArgs, TValue> sourceToTarget, Action<TSource, TValue> targetToSource)
            {
                var member = (MemberExpression)viewModelProperty.Body;
                var property = (PropertyInfo)member.Member;
                Func<object> owner = Expression.Lambda<Func<object>>(
                    Expression.Convert(new ParameterReplacer(viewModelProperty.Parameters[0], Expression.Constant(m_viewModel)).Visit(member.Expression), typeof(object))).Compile();

                EventInfo eventInfo = m_source.GetType().GetEvent(m_eventName);
                Action<object, TEventArgs> handler = (sender, args) => property.SetValue(owner(), sourceToTarget(args));
                eventInfo.AddEventHandler(m_source, Delegate.CreateDelegate(eventInfo.EventHandlerType, handler.Target, handler.Method));

                if (owner() is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == property.Name)
                            targetToSource(m_source, (TValue)property.GetValue(sender));
                    };
                }
            }
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression m_parameter;
            private readonly Expression m_replacement;

            public ParameterReplacer(ParameterExpression parameter, Expression replacement)
            {
                m_parameter = parameter;
                m_replacement = replacement;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == m_parameter ? m_replacement : base.VisitParameter(node);
            }
        }
    }

    internal static class MemberPath
    {
        public static string Of(Expression expression)
        {
            var names = new List<string>();
            while (expression is UnaryExpression unary)
                expression = unary.Operand;
            while (expression is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                expression = member.Expression;
            }
            return string.Join(".", names);
        }
    }
}
