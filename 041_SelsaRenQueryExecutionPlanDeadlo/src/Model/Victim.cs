/*
 * Wraps one deadlock process record for display, passing most values straight through from that
 * record. The constructor joins the execution stack frames into one query string once, so reading
 * TextData does no further work. The keylock, process and per-keylock lists start empty and each
 * getter returns the same instance, so callers fill them through those getters. Display attributes
 * take column captions from the DeadlockColumnNames resources and keep the three list properties
 * out of generated columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using SelsaRen.QueryExecutionPlan.Deadlocks.Properties;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    public class Victim
    {
        private deadlocklistDeadlockProcess _dto;
        private List<Keylock> _keylocks;
        private List<ProcessHolder> _processes;
        private List<ProcessesByKeylock> _processesByKeylock;
        private string _textData;

        public Victim(deadlocklistDeadlockProcess dto)
        {
            _dto = dto;
            _keylocks = new List<Keylock>();
            _processes = new List<ProcessHolder>();
            _processesByKeylock = new List<ProcessesByKeylock>();

            StringBuilder formattedTextData = new StringBuilder();
            // Frames with null or empty text are skipped, and each kept frame is trimmed and
            // followed by one space, so frames " a ", "" and "b" give "a b " with a trailing
            // space.
            foreach (deadlocklistDeadlockProcessFrame line in dto.executionStack)
            {
                if (!String.IsNullOrEmpty(line.Value))
                {
                    formattedTextData.Append(line.Value.Trim() + " ");
                }
            }

            _textData = formattedTextData.ToString();
        }



        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Application")]
        public string ClientApp { get { return _dto.clientapp; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "DatabaseId")]
        public int CurrentDb { get { return _dto.currentdb; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Host")]
        public string HostName { get { return _dto.hostname; } }
        
        /// <summary>
        /// Returns the same list on every call, so items added by a caller stay on this victim.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<Keylock> Keylocks
        {
            get
            {
                return _keylocks;
            }
        }
        
        [Display(AutoGenerateField = false)]
        public List<ProcessHolder> Processes
        {
            get
            {
                return _processes;
            }
        }
        
        [Display(AutoGenerateField = false)]
        public List<ProcessesByKeylock> ProcessesByKeylock
        {
            get
            {
                return _processesByKeylock;
            }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Spid")]
        public int Spid { get { return _dto.spid; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Query")]
        public string TextData { get { return _textData; } }
    }
}
