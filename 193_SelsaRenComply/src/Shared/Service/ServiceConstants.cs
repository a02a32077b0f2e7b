/*
 * Holds the executable name, subfolder and display name for the service, plus other process names.
 * It also pairs each service name with a _NEW variant, each with its registry path.
 */
namespace SelsaRen.Comply.Shared.Service
{
    public class ServiceConstants
    {
        public const string SERVICE_SUBFOLDER = "Service";
        public const string SERVICE_FILENAME = "SelsaRen.Comply.Service.exe";
        public const string SERVICE_NAME = "SelsaRenComply";
        public const string SERVICE_NAME_NEW = "SelsaRenAudit";
        public const string SERVICE_DISPLAY_NAME = "SelsaRen Audit";
        /// <summary>
        /// Each registry path ends in its matching service name, so renaming one requires changing
        /// both.
        /// </summary>
        public const string SERVICE_REG_PATH = @"System\CurrentControlSet\services\SelsaRenComply";
        public const string SERVICE_REG_PATH_NEW = @"System\CurrentControlSet\services\SelsaRenAudit";
        public static readonly string[] OTHER_PROCESS_NAMES = { "SelsaRen.Comply.Processor.Console.exe" };
    }
}
