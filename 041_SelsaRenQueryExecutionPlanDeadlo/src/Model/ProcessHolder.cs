using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;

//*****************************************************************************

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    //*****************************************************************************

    public class ProcessHolder : IHasProperties
    {

        /// <summary>
        /// Hidden from generated field lists; the wrapper exposes the process through its own
        /// labelled properties instead.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public Process Process { get; set; }

        //*****************************************************************************

        public ProcessHolder(Process process, IEnumerable<string> modes, bool isOwnerType)
        {
            // Every labelled getter below reads through Process, so a null process makes each of
            // them throw on first access.
            Process = process;
            Mode = string.Join(", ", modes);
            // Set only here, so the owner-or-request label in ModeWithOrder stays fixed for the
            // life of the holder.
            _isOwnerType = isOwnerType;
        }

        //*****************************************************************************

        [Display(Name = "SPID")]
        public int spid
        {
            get 
            {
                return Process.spid;
            }
        }

        [Display(Name = "Host")]
        public string hostname
        {
            get
            {
                return Process.hostname;
            }
        }
        [Display(Name = "Application")]
        public string clientapp
        {
            get
            {
                return Process.clientapp;
            }
        }

        [Display(Name = "Database")]
        public int currentdb
        {
            get
            {
                return Process.currentdb;
            }
        }

        [Display(Name = "Log used")]
        public int logused
        {
            get
            {
                return Process.logused;
            }
        }

        [Display(Name = "Priority")]
        public int taskpriority
        {
            get
            {
                return Process.taskpriority;
            }
        }

        [Display(Name = "Wait time")]
        public long waittime
        {
            get
            {
                return Process.waittime;
            }
        }

        [Display(Name = "Transaction start time")]
        public DateTime lasttranstarted
        {
            get
            {
                return Process.lasttranstarted;
            }
        }

        [Display(Name = "Last batch start time")]
        public DateTime lastbatchstarted
        {
            get
            {
                return Process.lastbatchstarted;
            }
        }

        [Display(Name = "Last batch completion time")]
        public DateTime lastbatchcompleted
        {
            get
            {
                return Process.lastbatchcompleted;
            }
        }
        /// <summary>
        /// Not read from Process; it is the lock mode passed to the constructor and can be changed
        /// later.
        /// </summary>
        public string Mode { get; set; }

        [Display(Name = "Status")]
        public string status
        {
            get
            {
                return Process.status;
            }
        }

        [Display(Name = "Isolation level")]
        public string isolationlevel
        {
            get
            {
                return Process.isolationlevel;
            }
        }

        [Display(Name = "Login name")]
        public string loginname
        {
            get
            {
                return Process.loginname;
            }
        }

        /// <summary>
        /// Set by the caller after construction, so it stays 0 until assigned and the diagram shows
        /// it as 0.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int Order { get; set; }

        /// <summary>
        /// Example: for an owner with mode "X" this gives "Owner mode: X"; for a requester with "U"
        /// it gives "Request mode: U".
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string ModeWithOrder { get { return (_isOwnerType ? "Owner mode: " : "Request mode: ") + Mode; } }

        //*****************************************************************************

        private readonly bool _isOwnerType;
        /// <summary>
        /// The iterator builds new DiagramProperty objects on every enumeration, in this fixed
        /// order, with values read at that moment.
        /// </summary>
        public IEnumerable<DiagramProperty> Properties
        {
            get
            {
                yield return new DiagramProperty() { Name = "SPID", Value = spid };
                yield return new DiagramProperty() { Name = "Host", Value = hostname };
                yield return new DiagramProperty() { Name = "Application", Value = clientapp };
                yield return new DiagramProperty() { Name = "Wait time", Value = waittime };
                yield return new DiagramProperty() { Name = "Status", Value = status };
                yield return new DiagramProperty() { Name = "Isolation level", Value = isolationlevel };
                yield return new DiagramProperty() { Name = "Login name", Value = loginname };
                yield return new DiagramProperty() { Name = "Mode", Value = Mode };
                // Only a subset of the display fields goes to the diagram; database, log used,
                // priority and the time fields are left out.
                yield return new DiagramProperty() { Name = "Order", Value = Order };
            }
        }
    }
}
