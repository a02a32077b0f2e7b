/*
 * Change-notification helper held by an object implementing INotifyPropertyChangedAggregated.
 * SetProperty stores a new value only when it differs, then OnPropertyChanged passes the property
 * name to the target and runs any actions registered under that name. Listeners are registered
 * through Property(...).WhenChangedExecute, and chaining Property calls registers one action under
 * several names at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply
{
    public class NotifyPropertyChangedAggregated<T> where T : INotifyPropertyChangedAggregated
    {
        public T TargetObject { get; private set; }

        public NotifyPropertyChangedAggregated(T targetObject)
        {
            TargetObject = targetObject;
        }
        
        #region OnChanged handler

        /// <summary>
        /// While set, OnPropertyChanged returns at once; resuming clears the flag but does not
        /// replay the skipped changes.
        /// </summary>
        private bool m_suspend = false;

        public void ResumePropertyChanged()
        {
            m_suspend = false;
        }

        public void SuspendPropertyChanged()
        {
            m_suspend = true;
        }
        
        public void SetProperty<INPUT>(System.Linq.Expressions.Expression<Func<T, object>> expression, ref INPUT oldValue, INPUT newValue)
        {
            // Two nulls count as equal, so nothing is stored or raised.
            if (oldValue == null && newValue == null)
            {
                return;
            }
            
            // A non-null old value is compared with Equals. For example, old 5 and new null
            // differ, so null is stored and the change is raised.
            if ((oldValue == null && newValue != null) || !oldValue.Equals(newValue))
            {
                oldValue = newValue;
                OnPropertyChanged(expression);
            }
        }

        public virtual void OnPropertyChanged(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            if (m_suspend)
            {
                return;
            }

            string propertyName = Meta.GetName<T>(expression);
            TargetObject.OnPropertyChanged(propertyName);
            List<Action<T, string>> actions = null;

            // Listeners are found by the name Meta.GetName takes from the expression, so they must
            // be registered through an expression naming the same property.
            if (m_propertyChangedListeners.TryGetValue(propertyName, out actions))
            {
                // A copy of the list is invoked so an action may add or remove listeners without
                // breaking the loop.
                actions.ToList().ForEach(a => a.Invoke(TargetObject, propertyName));
            }
        }

        #region PropertyMetaData

        public class PropertyMetaData<R> where R : INotifyPropertyChangedAggregated
        {
            private NotifyPropertyChangedAggregated<R> Parent { get; set; }

            /// <summary>
            /// The link created before this one by Property, or null for the first link.
            /// </summary>
            private PropertyMetaData<R> PreviousChain { get; set; }

            public string PropertyName { get; private set; }

            internal PropertyMetaData(NotifyPropertyChangedAggregated<R> parent, string property)
            {
                Parent = parent;
                PropertyName = property;
            }

            internal PropertyMetaData(NotifyPropertyChangedAggregated<R> parent, string property, PropertyMetaData<R> previousChain)
            {
                Parent = parent;
                PropertyName = property;
                PreviousChain = previousChain;
            }

            public PropertyMetaData<R> Property(System.Linq.Expressions.Expression<Func<R, object>> expression)
            {
                // Each call makes a new link pointing back at this one. For example, Property(x =>
                // x.A).Property(x => x.B) builds a B link whose previous link is A.
                return new PropertyMetaData<R>(this.Parent, Meta.GetName(expression), this);
            }

            public void Remove(Action<R, string> action)
            {
                List<Action<R, string>> actions = null;
                if (Parent.m_propertyChangedListeners.TryGetValue(this.PropertyName, out actions))
                {
                    // List.Remove drops only the first matching delegate, and the removal then
                    // walks back through every earlier link.
                    actions.Remove(action);
                }

                if (PreviousChain != null)
                {
                    PreviousChain.Remove(action);
                }
            }

            public void WhenChangedExecute(Action<R, string> action, bool ignoreIfExists = false)
            {
                List<Action<R, string>> actions;

                if (!Parent.m_propertyChangedListeners.TryGetValue(this.PropertyName, out actions))
                {
                    actions = new List<Action<R, string>>();
                    // The list for a name is created on its first registration.
                    Parent.m_propertyChangedListeners[this.PropertyName] = actions;
                }

                // The duplicate check applies to this link and is passed on to earlier links.
                if (ignoreIfExists && actions.Any(d => d == action))
                {
                    // no need to insert it
                }
                else
                {
                    // Without ignoreIfExists, the same action can be stored more than once and
                    // then runs once per copy.
                    actions.Add(action);
                }

                if (PreviousChain != null)
                {
                    PreviousChain.WhenChangedExecute(action, ignoreIfExists);
                }
            }
        }

        #endregion

        #endregion



        #region Changed listiners

        /// <summary>
        /// Maps each property name to the actions to run when it changes; the nested
        /// PropertyMetaData reaches it through Parent.
        /// </summary>
        private Dictionary<string, List<Action<T, string>>> m_propertyChangedListeners = new Dictionary<string, List<Action<T, string>>>();

        public PropertyMetaData<T> Property(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            return new PropertyMetaData<T>(this, Meta.GetName(expression));
        }

        #endregion



    }
}
