using System;

namespace SelsaRen.Monitor.Core.Results
{
    /// <summary>
    /// Representation of deadlock catched by service.
    /// </summary>
    public class DeadlockCatched
    {
        /// <summary>
        /// Deadlock id.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Id of source in which deadlock occured.
        /// </summary>
        public Guid SourceId { get; set; }
        /// <summary>
        /// Database id in which deadlock occured.
        /// </summary>
        public Guid DatabaseId { get; set; }
        /// <summary>
        /// Date and time when deadlock was raised.
        /// </summary>
        public DateTimeOffset TimeRaised { get; set; }
        /// <summary>
        /// Plan of deadlock in xdl format.
        /// </summary>
        public string PlanXdl { get; set; }
    }
}
