using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SelsaRen.Comply
{
    /// <summary>
    /// Implements <see cref="INotifyPropertyChanged"/> members. Provides methods to easily set and raise
    /// <see cref="INotifyPropertyChanged.PropertyChanged"/> event. 
    /// </summary>
    public class NotifyPropertyChanged<T> : INotifyPropertyChanged
    {
        #region Suspending property changed notifications

        /// <summary>
        /// Resume notifying clients that a property value is changing.
        /// </summary>
        public void ResumePropertyChanged()
        {
            // Suspension is a flag, not a count: one resume ends any number of suspends. Changes
            // made while suspended are stored but never announced afterwards.
            m_suspend = false;
        }

        /// <summary>
        /// Temporarily stop notifying clients that a property value is changing.
        /// </summary>
        public void SuspendPropertyChanged()
        {
            m_suspend = true;
        }

        #endregion

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when a child's property value changes.
        /// </summary>
        public event PropertyChangedEventHandler ChildPropertyChanged;

        /// <summary>
        /// Handle for registering actions per property. Calling Property on a handle links the new
        /// one to it, so an action given to the last handle is registered for every property named
        /// along the chain.
        /// </summary>
        public class PropertyMetaData<R>
        {
            private NotifyPropertyChanged<R> Parent { get; set; }

            /// <summary>
            /// Chain every call to this class's methods to the first ocurrence of
            /// this object
            /// </summary>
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
                PreviousChain = previousChain;
            }

            public PropertyMetaData<R> Property(Expression<Func<R, object>> expression)
            {
                return new PropertyMetaData<R>(Parent, Meta.GetName<R>(expression), this);
            }

            /// <summary>
            /// Remove a particular action. PreviousChain objects
            /// will also have the corresponding handle removed if it exists
            /// </summary>
            /// <param name="action"></param>
            public void Remove(Action<R, string> action)
            {
                // List.Remove drops only the first equal delegate, so an action registered twice
                // stays registered once.
                List<Action<R, string>> actions = null;

                // If propertyname entry exists, remove
                // the specific action
                if (Parent.m_propertyChangedListeners.TryGetValue(PropertyName, out actions))
                    actions.Remove(action);

                // Continue recursion
                if (PreviousChain != null)
                    PreviousChain.Remove(action);
            }

            public void ClearHandlers()
            {
                // Clears every action for this property, including ones registered through other
                // handles.
                List<Action<R, string>> actions = null;

                // Create entry if it doesn't already exist
                if (!Parent.m_propertyChangedListeners.TryGetValue(PropertyName, out actions))
                {
                    actions = new List<Action<R, string>>();
                    Parent.m_propertyChangedListeners[PropertyName] = actions;
                }

                actions.Clear();

                // Continue recursion
                if (PreviousChain != null)
                    PreviousChain.ClearHandlers();
            }

            public void WhenChangedExecute(Action<R, string> action, bool ignoreIfExists = false)
            {
                List<Action<R, string>> actions = null;

                // Create entry if it doesn't already exist
                if (!Parent.m_propertyChangedListeners.TryGetValue(PropertyName, out actions))
                {
                    actions = new List<Action<R, string>>();
                    Parent.m_propertyChangedListeners[PropertyName] = actions;
                }

                // An action equal to one already listed is skipped, so repeated registration does
                // not make it run twice.
                if (ignoreIfExists)
                {
                    if (!actions.Any(d => d == action))
                        actions.Add(action);
                }
                else
                {
                    actions.Add(action);
                }

                // Continue recursion
                if (PreviousChain != null)
                    PreviousChain.WhenChangedExecute(action, ignoreIfExists);
            }
        }

        #region PropertyChanged refactoring methods

        public PropertyMetaData<T> Property(Expression<Func<T, Object>> expression)
        {
            return new PropertyMetaData<T>(this, Meta.GetName(expression));
        }

        public PropertyMetaData<T> Property<TParam>(Expression<Func<TParam, Object>> expression)
        {
            // Only the name is kept, so an expression on TParam matches T's notifications purely
            // by property name.
            return new PropertyMetaData<T>(this, Meta.GetName(expression));
        }

        public PropertyMetaData<T> Property(string propertyName)
        {
            return new PropertyMetaData<T>(this, propertyName);
        }

        /// <summary>
        /// Set a new value if it is different and raise <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        protected void SetProperty<TParam, INPUT>(Expression<Func<TParam, Object>> expression, ref INPUT oldValue, INPUT newValue)
        {
            //Optimization
            if (oldValue == null && newValue == null)
                return;

            // Compares with the old value's Equals, so value types compare by value. Old 5, new 5
            // raises nothing; old null, new "a" stores "a" and raises.
            if ((oldValue == null && newValue != null) || !oldValue.Equals(newValue))
            {
                // The field is written before notifying so that handlers read the new value.
                oldValue = newValue;
                this.OnPropertyChanged(Meta.GetName(expression));
            }
        }

        /// <summary>
        /// Set a new value if it is different and raise <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        protected void SetProperty<INPUT>(string propertyName, ref INPUT oldValue, INPUT newValue)
        {
            //Optimization
            if (oldValue == null && newValue == null)
                return;

            // The name must match the property exactly, since listeners are keyed by this string.
            if ((oldValue == null && newValue != null) || !oldValue.Equals(newValue))
            {
                oldValue = newValue;
                this.OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Set a new value if it is different and raise <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <param name="expression">Property name</param>
        protected void SetProperty<INPUT>(Expression<Func<T, Object>> expression, ref INPUT oldValue, INPUT newValue)
        {
            //Optimization
            if (oldValue == null && newValue == null)
                return;

            if ((oldValue == null && newValue != null) || !oldValue.Equals(newValue))
            {
                oldValue = newValue;
                this.OnPropertyChanged(expression);
            }
        }
        #endregion

        #region Overridables
        /// <summary>
        /// Raise <see cref="INotifyPropertyChanged.PropertyChanged"/> event. Setting this class's properties
        /// with the private setter that is within this file means that this method gets triggered or not
        /// depending on the responsiveness of the program.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // While suspended, neither the event nor the registered actions run.
            if (m_suspend)
                return;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            // Notify all handlers associated with propertyName
            List<Action<T, string>> actions = null;
            // Actions run after the event, in registration order. The cast needs this object to be
            // a T, otherwise InvalidCastException. An action must not add or remove actions for
            // the same property, since List.ForEach throws when the list changes.
            if (m_propertyChangedListeners.TryGetValue(propertyName, out actions))
                actions.ForEach(a => a((T)(object)this, propertyName));
        }

        /// <summary>
        /// Raise <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        public virtual void OnPropertyChanged(Expression<Func<T, Object>> expression)
        {
            this.OnPropertyChanged(Meta.GetName(expression));
        }

        /// <summary>
        /// Raise <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnChildPropertyChanged(object sender, string propertyName)
        {
            // Raised with the child as sender, so subscribers see which object changed.
            if (ChildPropertyChanged != null)
                ChildPropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only event subscribers are dropped; actions registered through Property stay active.
        /// </summary>
        public virtual void ResetEvents()
        {
            PropertyChanged = null;
            ChildPropertyChanged = null;
        }
        #endregion
        /// <summary>
        /// Keyed by property name, case-sensitive. An entry exists only after handlers were
        /// registered or cleared for that name.
        /// </summary>
        Dictionary<string, List<Action<T, string>>> m_propertyChangedListeners = new Dictionary<string, List<Action<T, string>>>();

        private bool m_suspend;
    }

    public class BaseViewModel<T> : NotifyPropertyChanged<T>
    {
        private bool m_isDirty;

        /// <summary>
        /// Shortcut to communication manager.
        /// </summary>
        public ClientCommunicationManager CommunicationManager { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseViewModel() : base()
        {
        }

        /// <summary>
        /// Sends a message and receives a reply.
        /// </summary>
        public async Task<ReplyMessage<TMessage>> SendMessageAsync<TMessage>(TMessage message, int timeoutMiliseconds = BaseCommunicationManager.SEND_MESSAGE_TIMEOUT) 
            where TMessage : Shared.Messages.CommMessageBase
        {
            EnsureCommunicationManager();
            // The synchronous send runs on a thread-pool thread. A missing manager faults the
            // returned task before that thread starts.
            return await Task.Factory.StartNew<ReplyMessage<TMessage>>(() => SendMessage(message, timeoutMiliseconds));
        }

        #region Overrides

        /// <summary>
        /// Checks whether the CommunicationManager is set (throws exception if not), then assigns it.
        /// </summary>
        private void EnsureCommunicationManager()
        {
            // Always replaces CommunicationManager with the static instance, so a value assigned
            // to the property is overwritten on every send.
            if (ClientCommunicationManager.StaticCommunicationManager != null)
                CommunicationManager = ClientCommunicationManager.StaticCommunicationManager;
            else
                throw new Exception("ClientCommunicationManager.StaticCommunicationManager is uninitialized (null).");
        }

        /// <summary>
        /// Sends a message and receives a reply.
        /// </summary>
        public ReplyMessage<TMessage> SendMessage<TMessage>(TMessage message, int timeoutMiliseconds = BaseCommunicationManager.SEND_MESSAGE_TIMEOUT) 
            where TMessage : Shared.Messages.CommMessageBase
        {
            EnsureCommunicationManager();
            ReplyMessage<TMessage> replyMessage = CommunicationManager.SendMessage<TMessage>(message, timeoutMiliseconds);

            // A failed reply is logged but still returned; callers must check Success themselves.
            if (!replyMessage.Success)
            {
                //The UI is supposed to show messages - instead of the underlying code 
                LogHelper.Log(replyMessage.Error);

                if (replyMessage.StackTrace.IsNotNullOrWhitespace())
                    LogHelper.Log(replyMessage.StackTrace);
            }

            return replyMessage;
        }

        #endregion Overrides

        /// <summary>
        /// If True object has been updated since the last time it has been presisted.
        /// By default children objects should raise the “IsDirty” property if any property on the object changes. 
        /// The presist action is different for different roots/roots type objects (local repository, database...)And may differ 
        /// between object type. From a view model's perspective there is no difference whether the persist action is to database, 
        /// a local RAM based collection or a locigal data entity stored in file storage. The following distincts different types of 
        /// persist actions based on the persistance type. This property is required to provide visual cues that there are unsaved changes. 
        /// </summary>
        public virtual bool IsDirty
        {
            get { return m_isDirty; }
            set
            {
                // Only a real change raises the notification, so setting the same value again
                // stays silent.
                if (m_isDirty != value)
                {
                    m_isDirty = value;
                    // The literal must match the property name, since listeners are keyed by this
                    // string.
                    OnPropertyChanged("IsDirty");
                }
            }
        }
    }

    public class BaseViewModel<TItem, TParent> : BaseViewModel<TItem>
    {
        public TParent ParentModel { get; private set; }

        public BaseViewModel(TParent parentModel) : base()
        {
            // Assigned only here, so the parent stays the same for the object's lifetime.
            ParentModel = parentModel;
        }
    }
}
