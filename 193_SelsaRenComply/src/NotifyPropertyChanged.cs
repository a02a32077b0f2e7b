/*
 * A base class for change-notifying objects that raises PropertyChanged by name and also runs
 * per-property callbacks stored in a dictionary keyed by property name. Names come from lambda
 * expressions through Meta.GetName. PropertyMetaData builds a backward-linked chain such as
 * Property(x => x.A).Property(x => x.B), so one call registers or removes a callback under every
 * name in the chain. Callbacks receive this instance cast to T, so T has to be a type the instance
 * can be cast to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply
{
    public class NotifyPropertyChanged<T> :  INotifyPropertyChanged
    {
        /// <summary>
        /// Each link holds one property name and a pointer to the link before it; R is the same
        /// type as the owner's T when created through Property.
        /// </summary>
        public class PropertyMetaData<R> 
        {
            private NotifyPropertyChanged<R> Parent { get; set; }
            private PropertyMetaData<R> PreviousChain { get; set; }
            public string PropertyName { get; private set; }

            internal PropertyMetaData(NotifyPropertyChanged<R> parent, string property)
            {
                Parent = parent;
                PropertyName = property;
            }

            internal PropertyMetaData(NotifyPropertyChanged<R> parent, string property, PropertyMetaData<R> previousChain)
            {
                Parent = parent;
                PropertyName = property;
                this.PreviousChain = previousChain;
            }

            /// <summary>
            /// Returns a new link pointing back to this one, so the existing chain object is left
            /// unchanged.
            /// </summary>
            public PropertyMetaData<R> Property(Expression<Func<R, object>> expression)
            {
                return new PropertyMetaData<R>(Parent, Meta.GetName(expression), this);
            }

            /// <summary>
            /// Removes the first equal delegate from each name's list, walking back through the
            /// chain; emptied lists stay in the dictionary.
            /// </summary>
            public void Remove(Action<R, string> action)
            {
                List<Action<R, string>> list = null;
                if (Parent.m_propertyChangedListeners.TryGetValue(PropertyName, out list))
                    list.Remove(action);
                if (PreviousChain != null)
                    PreviousChain.Remove(action);
            }

            /// <summary>
            /// Registers on this link's name first and then on earlier ones. For example,
            /// Property(A).Property(B).WhenChangedExecute(f) adds f under B and then under A, so a
            /// change to either runs f.
            /// </summary>
            public void WhenChangedExecute(Action<R, string> action, bool ignoreIfExists = false)
            {
                List<Action<R, string>> list = null;
                if (!Parent.m_propertyChangedListeners.TryGetValue(PropertyName, out list))
                {
                    list = new List<Action<R, string>>();
                    Parent.m_propertyChangedListeners[PropertyName] = list;
                }

                if (ignoreIfExists)
                {
                    // Delegate equality compares target and method, so the same method on another
                    // instance counts as a different callback.
                    if (!list.Any(d => d == action))
                        list.Add(action);
                }
                else
                {
                    list.Add(action);
                }

                if (PreviousChain != null)
                    PreviousChain.WhenChangedExecute(action, ignoreIfExists);
            }
        }

        /// <summary>
        /// This will suspend firing of OnPropertyChanged event, this is required when multiple OnPropertyChanged is to be fired
        /// </summary>
        private bool m_suspend = false;

        /// <summary>
        /// An explicit backing field with NonSerialized keeps handlers out of serialized data.
        /// </summary>
        [field: NonSerialized]
        PropertyChangedEventHandler propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        /// <summary>
        /// Raised only by OnChildPropertyChanged, which ignores the suspend flag and passes the
        /// given sender through.
        /// </summary>
        [field: NonSerialized]
        PropertyChangedEventHandler childPropertyChanged;
        public event PropertyChangedEventHandler ChildPropertyChanged
        {
            add { childPropertyChanged += value; }
            remove { childPropertyChanged -= value; }
        }

        /// <summary>
        /// A Property MetaData creation function
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public PropertyMetaData<T> Property(Expression<Func<T, object>> expression)
        {
            return new PropertyMetaData<T>(this, Meta.GetName(expression));
        }

        /// <summary>
        /// Callbacks for each name run in registration order; a name registered twice without
        /// ignoreIfExists runs twice.
        /// </summary>
        Dictionary<string, List<Action<T, string>>> m_propertyChangedListeners = new Dictionary<string, List<Action<T, string>>>();
        
        /// <summary>
        /// Resume firing of OnPropertyChanged event
        /// </summary>
        public void ResumePropertyChanged()
        {
            // Changes made while suspended are not replayed on resume.
            m_suspend = false;
        }
        
        /// <summary>
        /// Suspend firing of OnPropertyChanged event
        /// </summary>
        public void SuspendPropertyChanged()
        {
            m_suspend = true;
        }

        /// <summary>
        /// This function will set a property value and invoke OnPropertyChanged
        /// </summary>
        /// <typeparam name="INPUT"></typeparam>
        /// <param name="expression"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected void SetProperty<INPUT>(Expression<Func<T, object>> expression, ref INPUT oldValue, INPUT newValue)
        {
            if (oldValue == null && newValue == null)
                return;

            if ((oldValue == null && newValue != null) || !oldValue.Equals(newValue))
            {
                oldValue = newValue;
                OnPropertyChanged(expression);
            }
        }

        /// <summary>
        /// This function will conduct the execution of changedelegates
        /// OnChildPropertyChanged and OnPropertyChanged (both strings are assumed as property names) should not be made abstract 
        /// as there could be requirements to fire those events without performing base functions like sending notifications to other
        /// observers within the application
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Suspension skips both the event and the per-name callbacks.
            if (m_suspend)
                return;

            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));

            List<Action<T, string>> ConnectedDelegates = null;
            if (m_propertyChangedListeners.TryGetValue(propertyName, out ConnectedDelegates))
                ConnectedDelegates.ForEach(d => d((T)((object)this), propertyName));
        }

        public virtual void OnPropertyChanged(Expression<Func<T, object>> expression)
        {
            OnPropertyChanged(Meta.GetName(expression));
        }

        protected virtual void OnChildPropertyChanged(object sender, string propertyName)
        {
            if (childPropertyChanged != null)
                childPropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only event subscribers are cleared; callbacks registered through WhenChangedExecute
        /// stay.
        /// </summary>
        public virtual void ResetEvents()
        {
            this.propertyChanged = null;
            this.childPropertyChanged = null;
        }
    }
}
