/*
 * Presents one deadlock victim process from its data object, exposing a few of its fields under
 * localized column names. It also collects the victim's query text into one string at
 * construction. The three lists start empty and are meant to be filled by callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using SelsaRen.Deadlocks.Properties;

namespace SelsaRen.Deadlocks.Model
{
    public class Victim
    {
        private readonly deadlocklistDeadlockProcess _dto;
        /// <summary>
        /// These lists are created once in the constructor and never replaced; the getters return
        /// the same instances, so callers add items directly.
        /// </summary>
        private readonly List<Keylock> _keylocks;
        private readonly List<ProcessHolder> _processes;
        private readonly List<ProcessesByKeylock> _processesByKeylock;
        private readonly string _textData;

        [Display(AutoGenerateField = false)]
        public List<Keylock> Keylocks
        {
            get { return _keylocks; }
        }

        [Display(AutoGenerateField = false)]
        public List<ProcessHolder> Processes
        {
            get { return _processes; }
        }

        [Display(AutoGenerateField = false)]
        public List<ProcessesByKeylock> ProcessesByKeylock
        {
            get { return _processesByKeylock; }
        }

        /// <summary>
        /// Captions are looked up by key in the DeadlockColumnNames resource type rather than
        /// written inline.
        /// </summary>
        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Spid")]
        public byte Spid { get { return _dto.spid; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "DatabaseId")]
        public byte CurrentDb { get { return _dto.currentdb; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Query")]
        public string TextData { get { return _textData; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Application")]
        public string ClientApp { get { return _dto.clientapp; } }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Host")]
        public string HostName { get { return _dto.hostname; } }
        public Victim(deadlocklistDeadlockProcess dto)
        {
            _dto = dto;
            _keylocks = new List<Keylock>();
            _processes = new List<ProcessHolder>();
            _processesByKeylock = new List<ProcessesByKeylock>();
            StringBuilder sb=new StringBuilder();
            // executionStack and every item's Value must be non-null, or the loop or Trim throws.
            foreach (var item in dto.executionStack)
            {
                // Each frame is trimmed and followed by one space, so "  SELECT 1 " then "UPDATE
                // t" becomes "SELECT 1 UPDATE t " with a trailing space.
                sb.Append(item.Value.Trim()+" ");
            }
            _textData = sb.ToString();
        }
    }
}
