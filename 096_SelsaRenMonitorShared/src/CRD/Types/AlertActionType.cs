/*
 * Kinds of alert action: run SQL or a command, or send an SNMP trap or an email.
 */
namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum AlertActionType
    {
        ExecuteSql,
        ExecuteCommmand,
        SendSNMPTrap,
        SendEmail
    }
}
