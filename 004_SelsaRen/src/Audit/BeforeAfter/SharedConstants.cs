namespace SelsaRen.Audit.BeforeAfter
{
    /// <summary>
    /// Shared constants between managed and native components
    /// </summary>
    public class SharedConstants
    {
        /// <summary>
        /// Server side database name
        /// </summary>
        public const string BEFORE_AFTER_DATABASE_NAME = "SelsaRenAuditBeforeAfter";
        /// <summary>
        /// Managed CLR assembly name
        /// </summary>
        public const string BEFORE_AFTER_CLR_ASSEMBLY_NAME = "SelsaRenAuditBeforeAfterCLRTrigger";
        /// <summary>
        /// Managed CLR assembly filename
        /// </summary>
        public const string BEFORE_AFTER_CLR_ASSEMBLY_FILENAME = "SelsaRen.Audit.BeforeAfter.CLRTrigger.dll";
        /// <summary>
        /// Trigger entry class
        /// </summary>
        public const string BEFORE_AFTER_CLR_TRIGGER_CLASS = "SelsaRen.Audit.BeforeAfter.CLRTrigger.ChangeCaptureTrigger";
    }
}
