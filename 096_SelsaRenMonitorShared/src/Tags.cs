
/*
 * Tags offered for alert actions; each member carries a label and a %Name% token. The numbers
 * differ from AlertActionTag's (Database is 6 here, 2 there), so convert between them by name, not
 * by cast.
 */
namespace SelsaRen.Monitor.Shared
{
    public enum Tags
    {
        [DescriptionMultiple("Machine", "%Machine%")]
        Machine,
        [DescriptionMultiple("Server", "%Server%")]
        Server,
        [DescriptionMultiple("Server full name", "%ServerFullName%")]
        ServerFullName,
        [DescriptionMultiple("Metric name", "%MetricName%")]
        MetricName,
        [DescriptionMultiple("Period", "%Period%")]
        Period,
        [DescriptionMultiple("Default path", "%DefaultPath%")]
        DefaultPath,
        [DescriptionMultiple("Database", "%Database%")]
        Database
    }
}
