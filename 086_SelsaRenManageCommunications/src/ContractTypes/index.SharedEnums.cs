using System;

namespace SelsaRen.Manage.Communications.ContractTypes
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    public enum SqlServerAuthenticationEnum
    {
        
        Windows,
        
        SqlServer,
        
        ActiveDirectoryPassword,
        
        ActiveDirectoryIntegrated,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Manage.Shared.Enums", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.Flags()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    public enum SyncFlagsEnum
    {
        
        Jobs = 1,
        
        Instances = 2,
        
        EmailConfiguration = 4,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.datacontract.org/2004/07/SelsaRen.Common.CommonLib.Schedule", IsNullable=true)]
    [System.SerializableAttribute()]
    [System.Flags()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "15.9.21+g9802d43bc3")]
    public enum WeekDay
    {
        
        Mon = 1,
        
        Tue = 2,
        
        Wed = 4,
        
        Thu = 8,
        
        Fri = 16,
        
        Sat = 32,
        
        Sun = 64,
    }
}
