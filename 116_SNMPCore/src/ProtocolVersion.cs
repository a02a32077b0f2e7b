namespace SNMPCore
{
    /// <summary>
    /// SNMP protocol version
    /// </summary>
    public enum ProtocolVersion
    {
        /// <summary>
        /// These numbers are only used inside this library and are not sent on the wire.
        /// </summary>
        V1 = 0,
        V2 = 1
    }
}
