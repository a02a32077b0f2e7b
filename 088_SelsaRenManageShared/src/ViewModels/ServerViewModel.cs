/*
 * Deprecated data-contract record of a SQL instance: id, connection state, address, version text
 * and folder. Each member is left out of the output while it holds its default.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.Shared.ViewModels
{
    [DataContract]
	
	[Obsolete("ServerViewModel is deprecated, please use SQLServerInfo class instead.")]
    public class ServerViewModel : EncryptedSerializer<ServerViewModel>
    {
        /// <summary>
        /// The only constructor requires an address, which ToString relies on.
        /// </summary>
        public ServerViewModel(SqlInstanceAddressInfo address)
        {
            Address = address;
        }

        [DataMember(EmitDefaultValue = false)] public int Id { get; set; }

        [DataMember(EmitDefaultValue = false)] public AgentConnectionStateEnum ConnectionState { get; set; }

        [DataMember(EmitDefaultValue = false)] public SqlInstanceAddressInfo Address { get; set; }

        [DataMember(EmitDefaultValue = false)] public string ServerVersion { get; set; }

        [DataMember(EmitDefaultValue = false)] public FolderInfo Folder { get; set; }

        /// <summary>
        /// Returns the address text, so Address must not be null when this is called.
        /// </summary>
        public override string ToString()
        {
            return Address.ToString();
        }
    }
}
