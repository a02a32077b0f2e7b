/*
 * Names each value that can fill an alert action: target objects, login, alert details and a
 * default path.
 */
namespace SelsaRen.Monitor.Shared
{
    public enum AlertActionTag
    {
        Machine,
        Server,
        Database,
        ServerFullName,
        User,
        Password,
        AlertSeverity,
        AlertTime,
        AlertValue,
        MetricName,
        Period,
        DefaultPath
    }
}
