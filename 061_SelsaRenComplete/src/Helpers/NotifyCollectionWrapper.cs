/*
 * Wraps an INotifyCollection of Statement items and re-raises its change notifications to its own
 * subscribers, each on the thread that subscribed. The constructor listens through
 * CollectionChangedEventManager, so the wrapped collection holds the wrapper only weakly, and
 * ReceiveWeakEvent then runs every stored handler context. Each subscription is stored with an
 * action built by CreateNotifyActionHandler, which captures the subscriber's dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using SelsaRen.Common.Formatting.CodeStructureView;

namespace SelsaRen.Complete.Helpers
{
    internal class NotifyCollectionWrapper : INotifyCollection, IWeakEventListener
    {
        #region Events
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                // Adding the same handler twice stores two contexts, so it runs twice per change;
                // remove drops only the first context whose handler is equal to the given
                // delegate.
                NotifyActionHandler actionHandler = CreateNotifyActionHandler(value);
                m_handlerContexts.Add(new HandlersContext(value, actionHandler));
            }
            remove
            {
                int handlerIndex = m_handlerContexts.FindIndex(context => context.EventHandler.Equals(value));

                if (handlerIndex >= 0)
                {
                    m_handlerContexts.RemoveAt(handlerIndex);
                }
            }
        }
        #endregion

        #region Fields
        private readonly INotifyCollection m_collection;
        private readonly List<HandlersContext> m_handlerContexts = new List<HandlersContext>();
        #endregion

        #region Constructors
        public NotifyCollectionWrapper(INotifyCollection collection)
        {
            this.m_collection = collection;
            CollectionChangedEventManager.AddListener(collection, this);
        }
        #endregion

        #region Properties
        public INotifyCollection Collection
        {
            get
            {
                return m_collection;
            }
        }
        #endregion

        #region Interface INotifyCollection
        public IEnumerator<Statement> GetEnumerator()
        {
            return m_collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool ReceiveWeakEvent(Type managerType,
            object sender, EventArgs e)
        {
            foreach (var context in m_handlerContexts)
            {
                // Forwarded events name the wrapper as sender, not the inner collection. Returning
                // true tells the weak event manager that the event was handled.
                context.ActionHandler(e as NotifyCollectionChangedEventArgs);
            }

            return true;
        }
        #endregion

        #region Methods
        private NotifyActionHandler CreateNotifyActionHandler(NotifyCollectionChangedEventHandler eventHandler)
        {
            // Dispatcher.FromThread returns null when the subscribing thread has no dispatcher;
            // then the handler runs directly on whichever thread raised the change. Otherwise
            // Invoke blocks the raising thread until the handler has run on the subscriber's
            // thread at DataBind priority.
            var dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            NotifyActionHandler handler = delegate(NotifyCollectionChangedEventArgs args)
            {
                if (dispatcher == null)
                {
                    eventHandler(this, args);
                }
                else
                {
                    dispatcher.Invoke(eventHandler, DispatcherPriority.DataBind, this, args);
                }
            };

            return handler;
        }
        #endregion

        #region Delegagtes
        private delegate void NotifyActionHandler(NotifyCollectionChangedEventArgs args);
        #endregion

        #region Class HandlersContext
        /// <summary>
        /// Pairs the caller's handler, kept so that remove can find it by equality, with the
        /// marshalling action that is actually invoked.
        /// </summary>
        private class HandlersContext
        {
            #region Fields
            private readonly NotifyCollectionChangedEventHandler m_eventHandler;
            private readonly NotifyActionHandler m_actionHandler;
            #endregion

            #region Constructors
            public HandlersContext(NotifyCollectionChangedEventHandler eventHandler, NotifyActionHandler actionHandler)
            {
                m_eventHandler = eventHandler;
                m_actionHandler = actionHandler;
            }
            #endregion

            #region Properties
            public NotifyCollectionChangedEventHandler EventHandler
            {
                get
                {
                    return m_eventHandler;
                }
            }

            public NotifyActionHandler ActionHandler
            {
                get
                {
                    return m_actionHandler;
                }
            }
            #endregion
        }
        #endregion
    }
}
