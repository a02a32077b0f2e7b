/*
 * Names shared by the before-after components: the CLR trigger assembly's file name, its SQL
 * Server assembly name, the trigger class and the audit database name.
 */
namespace SelsaRen.Audit.BeforeAfter
{
    public class SharedConstants
    {
        public const string BEFORE_AFTER_CLR_ASSEMBLY_FILENAME = "SelsaRen.Audit.BeforeAfter.CLRTrigger.dll";
        public const string BEFORE_AFTER_CLR_ASSEMBLY_NAME = "SelsaRenAuditBeforeAfterCLRTrigger";
        public const string BEFORE_AFTER_CLR_TRIGGER_CLASS = "SelsaRen.Audit.BeforeAfter.CLRTrigger.ChangeCaptureTrigger";
        public const string BEFORE_AFTER_DATABASE_NAME = "SelsaRenAuditBeforeAfter";
    }
}
