using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates Event type
	/// </summary>
    public class Sql2012EventType : Sql2008EventType
	{
		/// <summary>
		/// Prevent constructing this instance outside the assembly
		/// </summary>
		internal Sql2012EventType() : base()
		{
		}
	}
}
