using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlServer.Broker;

namespace SelsaRen.Enforce.SqlServer
{
    ///<summary>
    /// Represents the collection of DDL event notifications for the current database/servicequeue.
    /// This is a copy of the regular Smo ApplicationFunctionCollection, altered to handle Schema Ownership
    ///</summary>
    public sealed class EventNotificationCollection : SqlObjectsBase<EventNotification>
    {
        internal EventNotificationCollection(Database db)
        {
            Parent = db;
            foreach (Sql2005EventNotification obj in db.Scripter.EventNotifications)
            {
                // Only notifications without a parent belong to the database level; queue-bound
                // ones are collected by the queue constructor.
                if (obj.Parent == null)
                {
                    Add(new EventNotification(obj, db));
                }
            }
        }

        internal EventNotificationCollection(ServiceQueue queue)
        {
            Parent = queue;
            // This walks from the queue to its database scripter and keeps only the notifications
            // whose parent queue id matches this queue.
            foreach (Sql2005EventNotification obj in queue.Parent.Parent.Scripter.EventNotifications)
            {
                Sql2005Queue q = obj.Parent as Sql2005Queue;
                if (q != null && q.Id == queue.ID)
                {
                    Add(new EventNotification(obj, queue));
                }
            }
        }

        /// <summary>
        /// gets a parent object
        /// </summary>
        public SqlServerSubObject Parent { get; }
    }
}
