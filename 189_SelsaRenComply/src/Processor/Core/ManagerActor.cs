/*
 * Collects system events for one instance into a Package and cuts it every 3 seconds, raising
 * LocalPackageFinished for any package that holds events. A timer started with the actor does the
 * cutting; Write*Event methods append to whichever package is current. One lock guards both, so an
 * event lands in exactly one package and is never added while a package is being handed out.
 * Stopping halts the timer and hands out the current package one last time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor.Core
{
    public abstract class ManagerActor : Actor
    {
        /// <summary>
        /// Replaced by a new Package at each cut; once handed out, the old one is no longer touched
        /// by the timer.
        /// </summary>
        private Package m_systemPackage;
        public InstanceData Data { get; private set; }
        private object m_sync = new object();
        private Timer m_packageCutoffTimer;
        public event System.EventHandler<EventArgs<Package>> LocalPackageFinished;

        /// <summary>
        /// Declared for subclasses to list their actors; not used by the code in this class.
        /// </summary>
        public abstract IEnumerable<Actor> Actors { get; }

        public ManagerActor(InstanceData data)
        {
            Data = data;
            // A package exists from construction, so events written before Start are kept and go
            // out with the first cut.
            InitNewPackage();
        }

        /// <summary>
        /// Creates a new Package that will collect system/business events on the Actor.
        /// </summary>
        private void InitNewPackage()
        {
            //May have own events
            m_systemPackage = new Package()
            {
                ServerName = Data.Instance.Name.AccessName
            };
        }

        protected override void Started()
        {
            // Due time 0 makes the first cut fire right after start, then one every 3000 ms.
            m_packageCutoffTimer = new Timer(packageCutoffTimerCallback, null, 0,
                3000); //HARDCODED package cutoff to be 3s (every 3s a new package will start)
            base.Started();
        }

        private void packageCutoffTimerCallback(object state)
        {
            // Subscribers run inside this lock on a timer thread, so writes from other threads
            // wait until every handler returns.
            lock (m_sync)
            {
                OnLocalPackageFinished(m_systemPackage);
                InitNewPackage();
            }
        }

        protected override void Stopping()
        {
            lock (m_sync)
            {
                if (m_packageCutoffTimer != null)
                {
                    // Stops further cuts before the final flush, so no timer callback hands out a
                    // package after this.
                    m_packageCutoffTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    // No new package is made after this flush, so the same object receives any
                    // events written later.
                    OnLocalPackageFinished(m_systemPackage);
                }
            }
        }

        /// <summary>
        /// Default behavior is to notify subscribers that there are new events to be procesed.
        /// </summary>
        protected virtual void OnLocalPackageFinished(Package package)
        {
            // Empty packages are dropped silently: with no audit events and no system events, no
            // subscriber is called.
            if (package.Events.Count() > 0 || package.SystemEvents.Count > 0)
            {
                // The delegate is copied first so a handler removed on another thread between the
                // null check and the call does not cause a NullReferenceException.
                var newLocalPackageFinished = LocalPackageFinished;
                if (newLocalPackageFinished != null)
                    newLocalPackageFinished(this, new EventArgs<Package>(package));
            }
        }

        public void WriteEvent(AuditEventType eventType, string textData = null, DateTimeOffset? startTime = null, bool log = false)
        {
            lock (m_sync)
            {
                // Without startTime the event is stamped with the local DateTimeOffset.Now at the
                // time of the call.
                m_systemPackage.SystemEvents.Add(new SystemEventData()
                {
                    EventType = eventType,
                    StartTime = startTime ?? DateTimeOffset.Now,
                    TextData = textData
                });
            }

            // Logging happens outside the lock, so a slow log write does not hold up the package
            // cutoff.
            if (log)
                LogHelper.Log("{0} : {1}", eventType, textData ?? string.Empty);
        }

        /// <summary>
        /// Unlike the other write methods, this one logs by default.
        /// </summary>
        public void WriteInfoEvent(string message, bool log = true)
        {
            SystemEventData eventData = new SystemEventData()
            {
                EventType = AuditEventType.Information,
                TextData = message
            };

            lock (m_sync)
            {
                m_systemPackage.SystemEvents.Add(eventData);
            }

            if (log)
                LogHelper.Log(message);
        }

        public void WriteWarningEvent(string message, bool log = false)
        {
            SystemEventData eventData = new SystemEventData()
            {
                EventType = AuditEventType.Warning,
                TextData = message
            };

            lock (m_sync)
            {
                m_systemPackage.SystemEvents.Add(eventData);
            }

            if (log)
                LogHelper.Warn(message);
        }

        public void WriteErrorEvent(string message, bool log = false)
        {
            SystemEventData eventData = new SystemEventData()
            {
                EventType = AuditEventType.Error,
                TextData = message
            };

            lock (m_sync)
            {
                m_systemPackage.SystemEvents.Add(eventData);
            }

            if (log)
                LogHelper.Error(message);
        }
    }
}
