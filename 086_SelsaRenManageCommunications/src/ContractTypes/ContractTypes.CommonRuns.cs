namespace SelsaRen.Manage.Communications.ContractTypes {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    public enum AgentConnectionStateEnum {
        
        /// <remarks/>
        Connecting,
        
        /// <remarks/>
        Connected,
        
        /// <remarks/>
        Disconected,
    }
}
