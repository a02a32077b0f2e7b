// Stand-in for System.Windows.Interactivity (Blend behaviours, not served by NuGet): triggers attached to an element that run actions when one of its events is raised
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    /// <summary>The triggers attached to an element.</summary>
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    /// <summary>Triggers of one element: each is attached to it as it is added.</summary>
    public class TriggerCollection : Collection<TriggerBase>
    {
        private readonly DependencyObject m_owner;

        internal TriggerCollection(DependencyObject owner) { m_owner = owner; }

        protected override void InsertItem(int index, TriggerBase item)
        {
            base.InsertItem(index, item);
            item.Attach(m_owner);
        }
    }

    /// <summary>The actions a trigger runs.</summary>
    public class TriggerActionCollection : Collection<TriggerAction>
    {
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : DependencyObject
    {
        public TriggerActionCollection Actions { get; } = new TriggerActionCollection();

        protected DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            foreach (TriggerAction action in Actions)
                action.AssociatedObject = associatedObject;
            OnAttached();
        }

        protected virtual void OnAttached() { }

        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions)
            {
                action.AssociatedObject = AssociatedObject;
                action.CallInvoke(parameter);
            }
        }
    }

    /// <summary>Runs its actions when the associated element raises the named event (a CLR event, of any handler type).</summary>
    public class EventTrigger : TriggerBase
    {
        public string EventName { get; set; } = "Loaded";

        protected override void OnAttached()
        {
            if (AssociatedObject == null || string.IsNullOrEmpty(EventName))
                return;
            EventInfo info = AssociatedObject.GetType().GetEvent(EventName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (info == null)
                return;
            MethodInfo invoke = info.EventHandlerType.GetMethod("Invoke");
            ParameterInfo[] parameters = invoke.GetParameters();
            var handler = new EventRelay(this);
            Delegate relay = parameters.Length == 2
                ? Delegate.CreateDelegate(info.EventHandlerType, handler, typeof(EventRelay).GetMethod(nameof(EventRelay.OnEvent)))
                : Delegate.CreateDelegate(info.EventHandlerType, handler, typeof(EventRelay).GetMethod(nameof(EventRelay.OnEventWithoutArguments)));
            info.AddEventHandler(AssociatedObject, relay);
        }

        private class EventRelay
        {
            private readonly EventTrigger m_trigger;
            public EventRelay(EventTrigger trigger) { m_trigger = trigger; }
            public void OnEvent(object sender, object e) { m_trigger.InvokeActions(e); }
            public void OnEventWithoutArguments() { m_trigger.InvokeActions(null); }
        }
    }

    /// <summary>An action; it takes the data context of the element it is attached to, so its bindings resolve there.</summary>
    public abstract class TriggerAction : FrameworkElement
    {
        private DependencyObject m_associatedObject;

        protected internal DependencyObject AssociatedObject
        {
            get { return m_associatedObject; }
            internal set
            {
                if (ReferenceEquals(m_associatedObject, value))
                    return;
                m_associatedObject = value;
                if (value is FrameworkElement element)
                    System.Windows.Data.BindingOperations.SetBinding(this, DataContextProperty, new System.Windows.Data.Binding("DataContext") { Source = element });
            }
        }

        internal void CallInvoke(object parameter) { Invoke(parameter); }

        protected abstract void Invoke(object parameter);
    }

    /// <summary>Runs a command, with the given parameter, when it can.</summary>
    public sealed class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(InvokeCommandAction));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            ICommand command = Command;
            object argument = CommandParameter ?? parameter;
            if (command != null && command.CanExecute(argument))
                command.Execute(argument);
        }
    }
}
