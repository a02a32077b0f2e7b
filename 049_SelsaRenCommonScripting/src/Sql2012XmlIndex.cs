using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class, that encapsulates XMLIndex in Microsoft SQL Server database
    /// </summary>
    public class Sql2012XmlIndex : Sql2008XmlIndex
    {
	}
}
