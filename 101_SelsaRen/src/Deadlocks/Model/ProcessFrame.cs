/*
 * Wraps one deserialized deadlock process frame and exposes its object name, line number and SQL
 * text under display labels for presentation.
 */
#region

using System.ComponentModel.DataAnnotations;

#endregion

namespace SelsaRen.Deadlocks.Model
{
    public class ProcessFrame
    {
        deadlocklistDeadlockProcessFrame _dto;

        public ProcessFrame(deadlocklistDeadlockProcessFrame dto)
        {
            _dto = dto;
        }

        [Display(Name = "Object")]
        public string procname
        {
            get { return _dto.procname; }
        }

        [Display(Name = "Line number")]
        public byte LineNumber
        {
            get { return _dto.line; }
        }

        [Display(Name = "SQL")]
        public string Value
        {
            // Leading and trailing whitespace is trimmed from the captured statement; the DTO's
            // Value must be non-null or Trim throws.
            get { return _dto.Value.Trim(); }
        }
    }
}
