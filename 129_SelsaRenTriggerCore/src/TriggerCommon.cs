/*
 * Holds the product name constant and a process-wide run mode flag that is false until set.
 */
namespace SelsaRen.Trigger.Core
{
    public static class TriggerCommon
    {
        public const string PRODUCT_NAME = "SelsaRen Trigger";

        static bool m_runMode;
        public static bool RunMode
        {
            get { return m_runMode; }
            set { m_runMode = value; }
        }
    }
}
