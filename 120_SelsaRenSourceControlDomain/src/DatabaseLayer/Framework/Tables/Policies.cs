/*
 * Row of the Policies table holding per-database edit rules as flags, stored under the default
 * schema.
 */
using SelsaRen.Common.SC.Enums;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public class Policies : FrameworkPoco {
        public bool CheckOutBeforeEdit { get; set; }
        public bool CommitOtherChanges { get; set; }
        public int DatabaseID { get; set; }
        public bool LockBeforeEdit { get; set; }
        public bool LogChanges { get; set; }
    }
}
