/*
 * Wraps one execution-stack frame record for display, showing its line, procedure name and SQL
 * text under resource-based labels.
 */
using SelsaRen.QueryExecutionPlan.Deadlocks.Properties;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Model
{
    public class ProcessFrame
    {
        deadlocklistDeadlockProcessFrame _dto;

        public ProcessFrame(deadlocklistDeadlockProcessFrame dto)
        {
            _dto = dto;
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "LineNumber")]
        public int LineNumber => _dto.line;

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "Object")]
        public string procname
        {
            get { return _dto.procname; }
        }

        [Display(ResourceType = typeof(DeadlockColumnNames), Name = "SQL")]
        public string Value => _dto.Value?.Trim();
    }
}
